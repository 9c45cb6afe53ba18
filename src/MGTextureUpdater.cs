using UnityEngine;
using UnityEngine.UI;

public class MGTextureUpdater : MonoBehaviour {

	private Sprite mgSprite;

	void Start () {
		
	}
	
	void Update () {
	
	}

	void OnEnable()
	{
		// Subscribed on every enable and removed in OnDisable, so the handler is never registered
		// twice.
		RGMoreGameManger.OnMoreGameClose += OnMoreGamesClose;

		if (RGMoreGameManger.Instance.bIsMoreGameInitilized)
		{
			// The preview sprite is set 0.1 seconds after enabling rather than at once.
			Invoke ("SetTextureMoreGames", 0.1f);		
		}
	}

	void OnDisable()
	{
		RGMoreGameManger.OnMoreGameClose -= OnMoreGamesClose;
	}

	private void SetTextureMoreGames()
	{
		Button moreGameButton = transform.GetComponent<Button>();

		Texture2D mgTexture = RGMoreGameManger.Instance.GetMoreGamePreviewImage ();
		if(mgTexture != null)
		{
			// Builds a sprite over the whole texture with a centred pivot, in place of the one
			// built before; a null texture leaves the current sprite unchanged.
			if (mgSprite != null)
			{
				Destroy(mgSprite);
			}
			mgSprite = Sprite.Create(mgTexture, new Rect(0,0,mgTexture.width, mgTexture.height), new Vector2(0.5f, 0.5f));
			moreGameButton.image.sprite = mgSprite;
		}
	}
	
	#region CALLBACKS
	public void ShowMoreGames()
	{
		Debug.Log ("############# More Games Clicked ... ");
		RGMoreGameManger.Instance.ShowMoreGames ();
	}

	public void OnMoreGamesClose()
	{
		if (RGMoreGameManger.Instance.bIsMoreGameInitilized) 
		{
			// Refresh texture
			SetTextureMoreGames ();     
		}
	}
	#endregion CALLBACKS
}
