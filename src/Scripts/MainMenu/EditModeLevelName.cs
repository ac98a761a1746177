/*
 * Component that runs in edit mode but has no behaviour of its own.
 */
using UnityEngine;
[ExecuteInEditMode]
public class EditModeLevelName : MonoBehaviour {

}
