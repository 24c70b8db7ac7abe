/*
 * Holds a UsePhysics flag; Start does nothing.
 */
using UnityEngine;

public class Car : MonoBehaviour {

    public bool UsePhysics;

    public void Start() {
    }
}
