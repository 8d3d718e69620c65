/// <summary>
/// Serializable enums naming the UI element and boss that a sequence uses.
/// </summary>
[System.Serializable]
public enum SequenceUIType
{
    None,

    ActorName,
}

[System.Serializable]
public enum SequenceBossType
{
    None,

    Fantars,
    Haboc,
    Kraken,
    Numero,
    Phaethon,
    Drake,
}
