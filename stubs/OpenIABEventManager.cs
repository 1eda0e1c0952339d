// Stand-in for the billing plug-in's event manager. The game makes it once and finds it again by its
// class's name; it sets no preference and sends no event, so nothing is ever paid.
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
	void Awake()
	{
		gameObject.name = GetType().Name;
	}
}
