using UnityEngine;

[System.Serializable]
public class JunctionProperties {

    public TurnDirection m_turnDirection;
    public int turn_index;
}

/// <summary>
/// Marks a junction trigger: whether the train must turn there, which way, and which connected
/// control point the turn takes.
/// </summary>
public class JunctionType : MonoBehaviour {

    public bool shouldTurn;
    public JunctionProperties m_junctionProperties;
}
