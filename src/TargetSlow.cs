using UnityEngine;

[System.Serializable]
public partial class TargetSlow : MonoBehaviour {
}
