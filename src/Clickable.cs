/*
 * Lets an object react to left and right clicks on a given GameObject.
 */
using UnityEngine;

public interface Clickable {
    void HandleLeftClick(GameObject o);

    void HandleRightClick(GameObject o);
}
