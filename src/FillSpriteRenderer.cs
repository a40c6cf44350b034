/*
 * Shrinks a sprite's width to a fraction, clamped to 0–1, of its width at Awake, and moves it so
 * its left edge stays where it was when centred at x 0. For example, width 4 at amount 0.5 gives
 * width 2 and x -1.
 */
using UnityEngine;

public class FillSpriteRenderer : MonoBehaviour 
{
	private SpriteRenderer _sprite;
	
	private float _startWidth;
	
	void Awake ()
	{
		_sprite = GetComponent<SpriteRenderer> ();
		_startWidth = _sprite.size.x;
	}
	
	public void Fill (float amount)
	{
		
		if (amount < 0)
			amount = 0;
		
		if (amount > 1)
			amount = 1;
		
		Transform tr = transform;
		
		_sprite.size = new Vector2 (_startWidth * amount, _sprite.size.y);
		
		float halfWidth = (_sprite.size.x) / 2f;
		tr.localPosition = new Vector3 ((_startWidth / 2 - halfWidth) * -1, tr.localPosition.y, tr.localPosition.z);
	}
}
