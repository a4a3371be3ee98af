/*
 * Destroys any object tagged Bullet that enters this trigger collider.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {

    void OnTriggerEnter (Collider col)
    {
        if (col.tag.Equals("Bullet"))
        {
            Destroy(col.gameObject);
        }
    }
}
