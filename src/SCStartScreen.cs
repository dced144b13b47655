/*
 * Run asks the shared SCTaleManager to load the descriptor's home menu level.
 */
using UnityEngine;

public class SCStartScreen : MonoBehaviour
{

	void Run()
	{
		SCTaleManager m = SCTaleManager.Instance;

		m.LoadLevel(m.Descriptor.LevelHomeMenu);
	}
}
