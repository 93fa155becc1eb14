/*
 * Scrolls the texture offset of its shared material by uvAnim units per second while the object is
 * active, giving a spinning reel its moving streaks.
 */
using UnityEngine;

public class SlotSpeedFlow : MonoBehaviour
{
	private Renderer ren;
	private GameObject obj;
	
	public	Vector2	uvAnim=new Vector2(0.0f,10.0f);
	
	private	string	tex="_MainTex";
	private	Vector2	uvCurrent=Vector2.zero;

	void OnEnable()
	{
		ren=renderer;
		obj = gameObject;
	}
	
	void	LateUpdate()
	{
		//only work when enabled
		if (obj.active)
		{
			uvCurrent	+= uvAnim*Time.deltaTime;
			// The offset keeps accumulating without wrapping. The shared material affects every
			// object that uses it.
			ren.sharedMaterial.SetTextureOffset(tex,uvCurrent);
		}
	}
}
