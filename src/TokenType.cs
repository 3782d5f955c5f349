/// <summary>
/// Names the three token kinds: comma, quote and value.
/// </summary>
public enum TokenType {
    Comma,
    Quote,
    Value,
}
