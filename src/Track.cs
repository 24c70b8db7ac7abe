/*
 * Holds an ordered list of point transforms set in the editor, with no behaviour of its own.
 */
using UnityEngine;

public class Track : MonoBehaviour {

	public Transform[] Points;
}
