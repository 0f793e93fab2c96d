/*
 * Moves a UI text upward from its parent's centre while fading its own starting color, then
 * destroys it after lifeTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FloatingMessages : MonoBehaviour {
	
	public float speed = 100f;
	
	public float lifeTime = 2f;
	
	private float alpha = 1f;
	
	private RectTransform myRectTransform;
	private Text myText;
	private Color myColor;
	
	private IEnumerator Start () {
		myRectTransform = GetComponent<RectTransform>();
		myRectTransform.localPosition = Vector3.zero;
		
		myText = GetComponent<Text>();
		myColor = myText.color;
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
	
	void Update () {
		Vector3 v = myRectTransform.localPosition;
		v.y += Time.deltaTime * speed;
		myRectTransform.localPosition = v;
		
		// Alpha falls by 1 per second, so the text is transparent after 1 second, halfway through
		// the default lifeTime of 2.
		alpha -= Time.deltaTime;
		
		myColor.a = alpha;
		myText.color = myColor;
	}
}
