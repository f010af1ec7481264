using UnityEngine;

/// <summary>
/// Marks a prize on the board; BOT finds the prizes by this component and reads their rigidbody
/// (kinematic: still held) and transform.
/// </summary>
[System.Serializable]
public class PrizeMover : MonoBehaviour {
}
