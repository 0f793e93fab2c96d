/*
 * Grows a UI text from the centre of its parent while fading it, then destroys it after lifeTime
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ExpandingMessages : MonoBehaviour {
	
	public Color color;
	public float speed = 100f;
	
	public float lifeTime = 2f;
	
	private float alpha = 1f;
	
	private RectTransform myRectTransform;
	private Text myText;
	
	private IEnumerator Start () {
		myRectTransform = GetComponent<RectTransform>();
		myText = GetComponent<Text>();
		
		myRectTransform.localPosition = Vector3.zero;
		
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
	
	void Update () {
		// Each frame adds speed * deltaTime to all three scale axes, so the growth is linear in
		// time.
		myRectTransform.localScale = new Vector3(myRectTransform.localScale.x + Time.deltaTime * speed,
		                                         myRectTransform.localScale.y + Time.deltaTime * speed,
		                                         myRectTransform.localScale.z + Time.deltaTime * speed);
		// Alpha falls by 0.5 per second. With the default lifeTime of 2 it goes from 1 to about 0
		// just as the object is destroyed. Only the RGB of color is used.
		alpha -= Time.deltaTime * 0.5f;
		myText.color = new Color(color.r, color.g, color.b, alpha);
	}
}
