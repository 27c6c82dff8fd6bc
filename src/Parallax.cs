/*
 * While _isMoving is set, scrolls its transform each physics step by _speed times _direction per
 * second. Any active child whose screen x falls left of _leftOffset's x is moved to _rightOffset's
 * x. GameManager toggles _isMoving, and SceneTransition swaps which children are active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Parallax : MonoBehaviour {

	public List<Transform> _children; 
	public List<float> _childrenWidth;  
	public Vector2 _speed = new Vector2(2, 0); 
	public Vector2 _direction = new Vector2(-1, 0);
	
	public bool _isMoving;
	public Transform _leftOffset;
	public Transform _rightOffset;
	
	void Start(){
		for (int i = 0; i < transform.childCount; i++) { 
			_children.Add(transform.GetChild(i));
		}
	}

	void FixedUpdate () {
		if(_isMoving){
			// The defaults give (-2, 0) units per second.
			Vector3 movement = new Vector3(_speed.x * _direction.x, _speed.y * _direction.y, 0);
			movement *= Time.fixedDeltaTime;
			transform.Translate(movement);
			checkPosition();
		}
	}

	void checkPosition(){
		for (int i = 0; i < _children.Count; i++) 
		{
			if(_children[i].gameObject.activeInHierarchy){
				float x= Camera.main.WorldToScreenPoint(_children[i].position).x;
				if(x < _leftOffset.position.x)
				{
						Vector3 pos = _children[i].position;
						pos.x = _rightOffset.position.x;
						_children[i].position = pos; 
				}
			}
		}
	}
}
