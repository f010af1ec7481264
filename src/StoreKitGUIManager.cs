/*
 * Subclasses the Prime31 GUI base class, adding no members of its own.
 */
using UnityEngine;
using Prime31;


public class StoreKitGUIManager : Prime31.MonoBehaviourGUI
{
}
