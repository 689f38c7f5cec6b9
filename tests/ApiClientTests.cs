/*
 * xUnit tests that drive ApiClient through sign-in, user lookup and session submit and check
 * against StubApi. Through IAsyncLifetime, each test gets a freshly built server and client, so
 * tokens and sessions start empty and account data is reloaded from its file. InitializeAsync must
 * finish before a test runs.
 */
using Microsoft.AspNetCore.Builder;
using Xunit;

// Runs ApiClient against the web API stand-in, started in-process on a free loopback port.
public sealed class ApiClientTests : IAsyncLifetime
{
    private WebApplication _server = null!;
    private ApiClient _client = null!;

    public async Task InitializeAsync()
    {
        // Port 0 lets the system pick a free port. Urls holds the bound address only after
        // StartAsync, which is why the client is created after the await.
        _server = StubApi.Build(["--urls", "http://127.0.0.1:0"]);
        await _server.StartAsync();
        _client = new ApiClient(_server.Urls.First());
    }

    public async Task DisposeAsync() => await _server.DisposeAsync();

    [Fact]
    public async Task SignInLoadsUserThenSubmitsAndChecksSession()
    {
        var login = await _client.LoginAsync("alice@example.com", "alice-pass");
        var user = await _client.GetCurrentUserAsync(login.token!);
        await _client.SubmitSessionAsync(login.userId, login.sessionToken!);
        await _client.SubmitSessionCheckAsync(login.userId, login.sessionToken!);

        Assert.True(login.success);
        Assert.True(user.isActive);
    }

    [Fact]
    public async Task SignInTellsBadCredentialsFromInactiveAccount()
    {
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => _client.LoginAsync("alice@example.com", "wrong"));
        // A wrong password and an inactive account raise different exception types, matching the
        // server's 401 and 403 answers, and the 403 message text becomes the exception message.
        var inactive = await Assert.ThrowsAsync<InvalidOperationException>(() => _client.LoginAsync("bob@example.com", "bob-pass"));
        Assert.Equal("This account is not active.", inactive.Message);
    }

    [Fact]
    public async Task CurrentUserRejectsUnknownToken()
    {
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => _client.GetCurrentUserAsync("not-issued"));
    }

    [Fact]
    public async Task SessionCheckFailsOnceAnotherLoginTakesOver()
    {
        var first = await _client.LoginAsync("alice@example.com", "alice-pass");
        await _client.SubmitSessionAsync(first.userId, first.sessionToken!);
        // A second sign-in issues a new session token, and submitting it replaces the first as the
        // current session for that user id.
        var second = await _client.LoginAsync("alice@example.com", "alice-pass");
        await _client.SubmitSessionAsync(second.userId, second.sessionToken!);

        // ThrowsAsync demands exactly Exception, not a subclass, so the failed check must raise a
        // plain Exception whose message starts with this prefix.
        var error = await Assert.ThrowsAsync<Exception>(() => _client.SubmitSessionCheckAsync(first.userId, first.sessionToken!));
        Assert.StartsWith("CHECK_SESSION_ERROR", error.Message);
    }
}
