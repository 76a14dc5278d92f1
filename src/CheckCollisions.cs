/*
 * Any collision with this object fires the stopWalk trigger on Tech1's Animator.
 */
using UnityEngine;

public class CheckCollisions : MonoBehaviour
{
    public GameObject Tech1;

	void OnCollisionEnter(Collision collision)
	{
		print(collision.gameObject.name);

		Tech1.GetComponent<Animator>().SetTrigger("stopWalk");
	}
}
