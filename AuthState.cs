/// <summary>
/// Holds the signed-in state, and its string fields default to empty rather than null.
/// </summary>
public sealed class AuthState
{
    public string Jwt { get; set; } = string.Empty;
    public int UserId { get; set; }
    public string SessionToken { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
}
