/*
 * Wraps one HttpClient with a fixed base address to call the web API. It signs in by posting email
 * and password as JSON, loads the current user with a bearer token, and posts the user ID and
 * session token for submission or checking. Failures come back as exceptions, with separate types
 * for wrong credentials and inactive accounts.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;

public sealed class ApiClient
{
    private readonly HttpClient _httpClient;

    /// <summary>
    /// Relative request paths resolve against this base address, and an invalid URL makes the Uri
    /// constructor throw.
    /// </summary>
    public ApiClient(string apiBaseUrl)
    {
        _httpClient = new HttpClient { BaseAddress = new Uri(apiBaseUrl) };
    }

    public async Task SubmitSessionAsync(int userId, string sessionToken)
    {
        // Posts an anonymous object serialized as JSON with userId and sessionToken properties.
        // Any non-success status throws, with the response body appended to the message.
        var response = await _httpClient.PostAsJsonAsync("SUBMIT_SESSION_URL", new { userId, sessionToken });
        if (!response.IsSuccessStatusCode)
        {
            string error = await response.Content.ReadAsStringAsync();
            throw new Exception("SUBMIT_SESSION_ERROR" + error);
        }
    }

    public async Task<LoginResponse> LoginAsync(string email, string password)
    {
        // A 401 becomes UnauthorizedAccessException. A 403 becomes InvalidOperationException,
        // using the server's message field when present, so callers can tell bad credentials from
        // an inactive account. Other error statuses throw from EnsureSuccessStatusCode.
        var response = await _httpClient.PostAsJsonAsync("/api/auth/login", new { email, password });
        if (response.StatusCode == HttpStatusCode.Unauthorized)
            throw new UnauthorizedAccessException("Nieprawidłowy email lub hasło");
            
        if (response.StatusCode == HttpStatusCode.Forbidden)
        {
            var error = await response.Content.ReadFromJsonAsync<LoginResponse>();
            throw new InvalidOperationException(error?.message ?? "Konto nie jest aktywne");
        }

        response.EnsureSuccessStatusCode();
        
        var result = await response.Content.ReadFromJsonAsync<LoginResponse>();
        // A success status is still rejected unless the body has a token, a positive userId and a
        // non-blank sessionToken.
        if (result?.token == null)
            throw new Exception("Invalid login response");
            
        if (result.userId <= 0) 
            throw new Exception("Invalid user ID in response");
            
        if (string.IsNullOrWhiteSpace(result.sessionToken))
            throw new Exception("Session token missing");
            
        return result;
    }

    public async Task<UserProfile> GetCurrentUserAsync(string jwt)
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, "/api/auth/me");
        // The JWT goes on this request only, not on the shared client's default headers.
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", jwt);
        
        var response = await _httpClient.SendAsync(request);
        
        if (response.StatusCode == HttpStatusCode.Unauthorized)
            throw new UnauthorizedAccessException();
            
        response.EnsureSuccessStatusCode();
        
        var user = await response.Content.ReadFromJsonAsync<UserProfile>();
        return user ?? throw new Exception("User not found");
    }

    public async Task SubmitSessionCheckAsync(int userId, string sessionToken)
    {
        var response = await _httpClient.PostAsJsonAsync("CHECK_SESSION_URL", new { userId, sessionToken });
        if (!response.IsSuccessStatusCode)
        {
            string error = await response.Content.ReadAsStringAsync();
            throw new Exception("CHECK_SESSION_ERROR" + error);
        }
    }

    public sealed class LoginResponse
    {
        public bool success { get; set; }
        public string? token { get; set; }
        public int userId { get; set; }
        public string? sessionToken { get; set; }
        public bool isActive { get; set; }
        public string? message { get; set; }
    }
}

public sealed class UserProfile
{
    public bool isActive { get; set; }
}
