/*
 * Destroys its own object about one second after Jobs reports the truck as connected, checking
 * every frame.
 */
using UnityEngine;

public class JointController : MonoBehaviour
{
	public static JointController instance;

	public void Update()
    {
		dest();
    }

	private void dest()
	{
		if (Jobs.instance.connected)
		{
			Invoke("latedest", 1.0f);
		}
	}

	void latedest()
	{
		Destroy(this.gameObject);
	}
}
