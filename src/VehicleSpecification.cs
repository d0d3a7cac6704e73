/// <summary>
/// Vehicle ratings from 0 to 1, shown as image fill amounts on the selection screen.
/// </summary>
[System.Serializable]
public class VehicleSpecification {

    public float acceleration, power, braking, suspension;
}
