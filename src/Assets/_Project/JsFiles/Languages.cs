/// <summary>
/// Four interface languages, with English as the default value 0.
/// </summary>
public enum Languages
{
    English,
    Hindi,
    Marathi,
    Gujarati
}
