/*
 * Pushes this object's rigidbody along the contact normal when something hits it. OnCollisionEnter
 * records the push, and the next FixedUpdate applies it once. Hits from objects whose names start
 * with "Collision" or "Block" are ignored.
 */
using UnityEngine;

public class RHS_BlockProcess : MonoBehaviour
{
    private bool isCollision = false;
    public float collisionPower = 10;
    private Vector3 collisionDir = Vector3.zero;

		public RHS_BlockProcess()
		{
		}

    private void Awake()
    {
    }

    private void FixedUpdate()
    {
        if (isCollision)
        {
            isCollision = false;
            rigidbody.AddForce(collisionDir, ForceMode.Force);
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (isBaseColl(collision.gameObject.name))
        {
            return;
        }
        if (isBlockObject(collision.gameObject.name))
        {
            return;
        }
        isCollision = true;
        ContactPoint contact = collision.contacts[0];
        // Only the first contact counts, and a later hit before the next FixedUpdate overwrites
        // it; with collisionPower 10 the force has magnitude 10.
        collisionDir = contact.normal * collisionPower;
    }

    private bool isBaseColl(string str)
    {
        if (str.IndexOf("Collision") == 0)
        {
            return true;
        }
        return false;
    }
    private bool isBlockObject(string str)
    {
        if (str.IndexOf("Block") == 0)
        {
            return true;
        }
        return false;
    }
}
