/// <summary>
/// Serializable record of a character that holds only a name.
/// </summary>
[System.Serializable]
public class NamedCharacter
{
    public string name;
}
