/*
 * Drops a pickup straight down at a random speed and scales it to the camera. Once it has fallen a
 * full sprite height below the control bar, it deactivates itself so isReusable reports it free.
 */
using UnityEngine;

public class Item : MoveBase,PelbeLor.Library.IObjectPool
{
	private float m_speed;

	void Awake()
	{
		CameraRange( );
		var localScale = new Vector3( CameraWidth / 2.8f, CameraWidth / 2.8f, 1.0f );
		transform.localScale = localScale;

		float controlBarHeightPosition = GetControlBarHeightPosition( );
		float objHeight = transform.FindChild( "Item" ).GetComponent<SpriteRenderer>( ).bounds.size.y;
		DestroyPosition = controlBarHeightPosition - objHeight;
		// Between 1% and 2% of the camera height per frame, fixed for this object's lifetime.
		m_speed = Random.Range( CameraHeight * 0.02f, CameraHeight * 0.01f );
	}

	void Update()
	{
		if ( 0.0f == Time.timeScale )
		{
			return;
		}

		Move( );

		if ( transform.position.y < DestroyPosition )
		{
			gameObject.SetActive( false );
		}
	}

	void Move()
	{
		Vector3 position = transform.position;
		position.y -= m_speed;
		transform.position = position;
	}

	public bool isReusable()
	{
		return !gameObject.activeSelf;
	}
}
