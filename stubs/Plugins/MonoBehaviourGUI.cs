// Stand-in for Prime31's MonoBehaviourGUI, the MonoBehaviour base of its demo GUI managers
// (StoreKitGUIManager derives from it and adds nothing).
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
