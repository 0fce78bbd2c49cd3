/*
 * Turns a press held for 0.3 seconds without dragging into one named message. The message goes to
 * the receiver with the target when one is set, or else to this GameObject.
 */
using UnityEngine;

public class LongTouch : MonoBehaviour
{
	public GameObject eventReciver = null;
	public string LongTouchFunctonName = "LongTouch";
	Object target = null;
	
	bool _isPressed = false;
	float _touchTime = 0.0f;
	float _mouseX = 0.0f;
	float _mouseY = 0.0f;
	
	public void SetEventReciver(GameObject reciver,Object sender)
	{
		eventReciver = reciver;
		target = sender;
	}
	
	void OnPress(bool pressed)
	{
		_isPressed = pressed;
		
		if( _isPressed == true )
		{
			// Uses real time, so the 0.3 second wait ignores Time.timeScale.
			_touchTime = Time.realtimeSinceStartup + 0.3f;
			_mouseX = 0;
			_mouseY = 0;
		}
	}
	
	void Update()
	{
		if( _isPressed == false )
		{
			return;
		}
		
		// Fires once per press, because the press flag is cleared before sending.
		if( _touchTime < Time.realtimeSinceStartup )
		{
			// 터치킵됨.
			_isPressed = false;
			
			if( eventReciver != null )
			{
				if( target != null )
				{
					eventReciver.SendMessage( LongTouchFunctonName , target );
				}
				else
				{
					eventReciver.SendMessage( LongTouchFunctonName );	
				}
			}
			else
			{
				gameObject.SendMessage( LongTouchFunctonName );
			}
		}
	}
	
	void OnDrag( Vector2 delta )
	{
		if( _isPressed == false )
		{
			return;
		}
		
		_mouseX += delta.x;
		_mouseY += delta.y;
		
		// Drags add up over one press; x deltas of 6 then 5 reach 11 and cancel the long touch.
		if( Mathf.Abs(_mouseX) > 10 || Mathf.Abs(_mouseY) > 10 )
		{
			_isPressed = false;
		}
	}
}
