using UnityEngine;

/// <summary>
/// Floating damage or heal number that rises and fades, then destroys itself.
/// </summary>
public class DamageNumbers : MonoBehaviour
{
	private Transform myTransform;
	private GUIText myText;
	
	private float fScrollSpeed = 0.05f;
	private float fLifetime = 0.5f;
	/// <summary>
	/// Starting at 2 with a 0.5 s lifetime, alpha falls by 4 a second, so the text stays fully
	/// opaque for about 0.25 s, then fades over another 0.25 s.
	/// </summary>
	private float fAlpha = 2.0f;
	
	void Start()
	{
		myTransform = transform;
		myText = guiText;
	}
	
	public void TextSettings(int iDamage, string sType, float fRatio)
	{
		// Start may not have run yet when the spawner calls this right after instantiating.
		if (myText == null)
		{
			myTransform = transform;
			myText = guiText;
		}
		
		// Red for enemy damage, green for heal
		if (sType == "DAMAGE")
		{
			myText.material.color = Color.red;
			myText.text = iDamage.ToString();
		}
		else if (sType == "HEAL")
		{
			myText.material.color = Color.green;
			myText.text = iDamage.ToString();
		}
		
		// 0-3 increase to font size depending on ratio
		myText.fontSize += (int)(fRatio * 3.0f);
	}
	
	void Update()
	{
		// Move up, and fade away at the same time
		if (fAlpha > 0)
		{
			myTransform.Translate(new Vector3(0, fScrollSpeed * Time.deltaTime, 0));
			fAlpha -= (Time.deltaTime / fLifetime);
			myText.material.color = new Color(myText.material.color.r, myText.material.color.g, myText.material.color.b, fAlpha);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
}
