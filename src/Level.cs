using UnityEngine;

/// <summary>
/// Checkpoint comes first, so a task object whose name matches no kind is a Checkpoint.
/// none marks the end of the list.
/// </summary>
public enum Task {
    Checkpoint,
    Character,
    none
}

[System.Serializable]
public class Level {

    public Task[] m_Tasks;
    public GameObject[] m_TaskObjects;
    public int currentTaskNo = -1;

    public bool isACharacter {
        get { return m_Tasks[currentTaskNo] == Task.Character; }
    }

    public bool areAllTasksComplete {
        get { return m_Tasks[currentTaskNo] == Task.none; }
    }
}
