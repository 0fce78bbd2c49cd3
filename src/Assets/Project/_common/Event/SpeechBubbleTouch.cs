/*
 * Sends a press message when touched and a release message when let go or dragged away. Messages
 * go to the receiver with the target when one is set, or else to this GameObject. A drag of more
 * than 10 units on either axis sends the release early and clears the press, so the real release
 * that follows is ignored.
 */
using UnityEngine;

public class SpeechBubbleTouch : MonoBehaviour
{
	public GameObject eventReciver = null;
	public string PressTouchFunctonName = "PressTouch";
	public string ReleaseTouchFunctonName = "ReleaseTouch";
	Object target = null;
	
	bool _isPressed = false;
	float _mouseX = 0.0f;
	float _mouseY = 0.0f;
	
	public void SetEventReciver(GameObject reciver,Object sender)
	{
		eventReciver = reciver;
		target = sender;
	}
	
	void OnPress(bool pressed)
	{
		if( pressed == false && _isPressed == false )
		{
			return;
		}//드래그로 이미 뗐을 때
		
		_isPressed = pressed;
		
		if( _isPressed == true )
		{
			_mouseX = 0;
			_mouseY = 0;
			if( eventReciver != null )
			{
				if( target != null )
				{
					eventReciver.SendMessage( PressTouchFunctonName , target );
				}
				else
				{
					eventReciver.SendMessage( PressTouchFunctonName );	
				}//목표가 있을 때 없을때
			}
			else
			{
				gameObject.SendMessage( PressTouchFunctonName );
			}//리시버가 있을 때
		}
		else
		{
			if( eventReciver != null )
			{
				if( target != null )
				{
					eventReciver.SendMessage( ReleaseTouchFunctonName , target );
				}
				else
				{
					eventReciver.SendMessage( ReleaseTouchFunctonName );	
				}//목표가 있을 때 없을때
			}
			else
			{
				gameObject.SendMessage( ReleaseTouchFunctonName );
			}//리시버가 있을 때
		}
	}
	
	void Update()
	{
	}
	
	void OnDrag( Vector2 delta )
	{
		if( _isPressed == false )
		{
			return;
		}
		
		_mouseX += delta.x;
		_mouseY += delta.y;
		
		// Deltas of 8 then 3 on y sum to 11 and end the press here.
		if( Mathf.Abs(_mouseX) > 10 || Mathf.Abs(_mouseY) > 10 )
		{
			if( eventReciver != null )
			{
				if( target != null )
				{
					eventReciver.SendMessage( ReleaseTouchFunctonName , target );
				}
				else
				{
					eventReciver.SendMessage( ReleaseTouchFunctonName );	
				}
			}
			else
			{
				gameObject.SendMessage( ReleaseTouchFunctonName );
			}

			// Cleared so OnPress(false) returns early instead of sending a second release.
			_isPressed = false;
		}
	}
}
