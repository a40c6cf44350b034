/*
 * Cycles a MeshFilter through a list of meshes. It moves to the next mesh each time at least
 * _changeSpeed seconds have built up and wraps back to the first. With fewer than two meshes
 * nothing changes.
 */
using UnityEngine;

public class MeshFilterAnimation : MonoBehaviour 
{
	public Mesh[] MeshAnimation;
	public float _changeSpeed = 0.18f;

	private MeshFilter _MeshFilter;

	private float _timeToChange;
	private int _animationStep;

	// Use this for initialization
	void Start () 
	{
		_MeshFilter = GetComponent<MeshFilter> ();
		// Starting the timer full makes the first Update switch at once, and it shows mesh 1
		// because the step is advanced before use.
		_timeToChange = _changeSpeed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (MeshAnimation.Length < 2)
			return;

		if (_timeToChange >= _changeSpeed) 
		{
			_timeToChange = 0;
			_animationStep++;
			if (_animationStep >= MeshAnimation.Length)
				_animationStep = 0;
			
			_MeshFilter.mesh = MeshAnimation[_animationStep];
		}

		_timeToChange += Time.deltaTime;
	}
}
