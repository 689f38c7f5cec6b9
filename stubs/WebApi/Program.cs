/*
 * Stand-in for the web API at http://localhost:5034/ that ApiClient and RegisterWindow call. It
 * holds the accounts of accounts.json in memory and answers only the routes that the program names
 * in plain text: sign-in, the current user, session submit and check, and password change.
 * Tokens are random strings that it remembers while it runs.
 */
using System.Text.Json;

// Builds and runs a small web server that keeps the accounts from accounts.json, bearer tokens and
// session tokens in memory, all guarded by one lock. Sign-in issues both tokens. A session token
// passes the check route only after the user it was issued to submits it, and submitting another
// one for that user makes the earlier one fail the check.
StubApi.Build(args).Run();

public static class StubApi
{
    public sealed class Account
    {
        public int userId { get; set; }
        public string userName { get; set; } = "";
        public string email { get; set; } = "";
        public string password { get; set; } = "";
        public bool isActive { get; set; }
    }

    public sealed record Credentials(string? email, string? password);
    public sealed record Session(int userId, string? sessionToken);
    public sealed record PasswordChange(string? username, string? currentPassword, string? newPassword);

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] == null)
            builder.WebHost.UseUrls("http://localhost:5034");
        var app = builder.Build();

        var accounts = JsonSerializer.Deserialize<List<Account>>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")))!;
        var tokens = new Dictionary<string, Account>();
        var issuedSessions = new Dictionary<string, int>();
        var currentSessions = new Dictionary<int, string>();
        var gate = new object();

        app.MapPost("/api/auth/login", (Credentials c) =>
        {
            lock (gate)
            {
                var account = accounts.FirstOrDefault(a => string.Equals(a.email, c.email, StringComparison.OrdinalIgnoreCase));
                if (account == null || account.password != c.password)
                    return Results.Unauthorized();
                if (!account.isActive)
                    return Results.Json(new { message = "This account is not active." }, statusCode: 403);

                string token = Guid.NewGuid().ToString("N");
                string sessionToken = Guid.NewGuid().ToString("N");
                tokens[token] = account;
                issuedSessions[sessionToken] = account.userId;
                return Results.Ok(new { success = true, token, account.userId, sessionToken, account.isActive });
            }
        });

        app.MapGet("/api/auth/me", (HttpRequest request) =>
        {
            string header = request.Headers.Authorization.ToString();
            lock (gate)
            {
                if (!header.StartsWith("Bearer ") || !tokens.TryGetValue(header["Bearer ".Length..], out var account))
                    return Results.Unauthorized();
                return Results.Ok(new { account.isActive });
            }
        });

        app.MapPost("/SUBMIT_SESSION_URL", (Session s) =>
        {
            lock (gate)
            {
                if (s.sessionToken == null || !issuedSessions.TryGetValue(s.sessionToken, out int owner) || owner != s.userId)
                    return Results.BadRequest(new { message = "Unknown session for this user." });
                currentSessions[s.userId] = s.sessionToken;
                return Results.Ok();
            }
        });

        app.MapPost("/CHECK_SESSION_URL", (Session s) =>
        {
            lock (gate)
            {
                if (!currentSessions.TryGetValue(s.userId, out var current) || current != s.sessionToken)
                    return Results.Json(new { message = "This session is no longer the current one." }, statusCode: 409);
                return Results.Ok();
            }
        });

        app.MapPost("/auth/change-password", (PasswordChange p) =>
        {
            lock (gate)
            {
                var account = accounts.FirstOrDefault(a => a.userName == p.username);
                if (account == null || account.password != p.currentPassword)
                    return Results.BadRequest(new { message = "Wrong user name or current password." });
                account.password = p.newPassword ?? "";
                return Results.Ok();
            }
        });

        return app;
    }
}
