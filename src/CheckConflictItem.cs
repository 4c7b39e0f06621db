using UnityEngine;

// Marks a slot that a link added.
public class CheckConflictItem : MonoBehaviour {
}
