/// <summary>
/// The four upgradable parts of a vehicle.
/// </summary>
public enum Upgrade
{
    Engine,
    Suspension,
    Tires,
    FourWD
}
