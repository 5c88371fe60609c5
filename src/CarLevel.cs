/// <summary>
/// A car's class; GameData.carLevel and GameData.limitcar hold these as ints, AnyCar meaning no limit.
/// </summary>
public enum CarLevel
{
    AnyCar,
    C,
    B,
    A,
    S
}
