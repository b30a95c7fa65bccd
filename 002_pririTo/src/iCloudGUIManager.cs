/*
 * An empty MonoBehaviourGUI subclass importing Prime31, with no members.
 */
using UnityEngine;
using Prime31;


public class iCloudGUIManager : MonoBehaviourGUI
{


}
