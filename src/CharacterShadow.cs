/*
 * Builds a shadow object from a prefab at the character's x and z, at the prefab's own height and
 * with uniform scale. It is parented to the character so it follows it. Remove destroys it and
 * Show toggles its renderer.
 */
using System;
using UnityEngine;

public class CharacterShadow {
    GameObject go;
    public CharacterShadow (Transform character, float size) {
        go = (GameObject) UnityEngine.Object.Instantiate (ControllerObjectLoad.thisLink.CharacterShadow, 
                                       new Vector3 (character.position.x, ControllerObjectLoad.thisLink.CharacterShadow.transform.position.y, character.position.z), new Quaternion());
        go.transform.localScale = new Vector3 (size, size, size);
        go.transform.parent = character;
    }

    public void Remove () {
        UnityEngine.Object.Destroy (go);
    }

    public bool Show {set {go.renderer.enabled = value;}}
}
