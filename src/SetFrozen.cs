/*
 * Toggles a frozen look. SetTurnFrozen shows this object and tints the second material of each
 * listed renderer grey. SetTurnInit restores the tint and hides the object again.
 */
using UnityEngine;

public class SetFrozen : MonoBehaviour
{
	public GameObject[] materialObj;
	Color initColor;
	void Awake()
	{		
		if(materialObj.Length >0)
		{
			Material mat = null;
			if(materialObj[0] && materialObj[0].GetComponent<Renderer>().materials.Length >1)
			{
				mat= materialObj[0].GetComponent<Renderer>().materials[1];
				if(mat != null)
				{
					// Only the first object's second material is sampled, and that single colour
					// is restored to every listed object.
					initColor = mat.GetColor("_TintColor");
				}
			}			
		}
	}
	public void SetTurnFrozen()
	{
		gameObject.SetActive(true);
		for (int i = 0; i < materialObj.Length; i++)
		{
			if(materialObj[i])
			{
				int count = materialObj[i].GetComponent<Renderer>().materials.Length;
				// Renderers with only one material are left untouched.
				if(count >1)
				{
					materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor",new Color(.5f,.5f,.5f,.5f));					
				}
			}
		}
	}

	public void SetTurnInit ()
	{
		for (int i = 0; i < materialObj.Length; i++)
		{
			if(materialObj[i])
			{
				int count = materialObj[i].GetComponent<Renderer>().materials.Length;
				if(count >1)
				{
					materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor",initColor);					
				}
			}
		}
		gameObject.SetActive(false);
	}
}
