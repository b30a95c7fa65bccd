/*
 * An empty MonoBehaviour importing Prime31; it declares no members.
 */
using UnityEngine;
using Prime31;

public class iCloudEventListener : MonoBehaviour
{


}
