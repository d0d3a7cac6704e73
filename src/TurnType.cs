using UnityEngine;

public enum TurnDirection {
    none,
    left,
    right
}

/// <summary>
/// Marks a simple turn trigger with the direction the player must press.
/// </summary>
public class TurnType : MonoBehaviour {

    public TurnDirection m_turnDirection;
}
