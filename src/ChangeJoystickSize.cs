/// <summary>
/// Once at `Awake`, if either screen dimension is 1024 or 2048 pixels, this resizes the GUI
/// texture's pixel inset to 258 by 225 and places it at (150, 60). Other screen sizes keep the
/// existing inset.
/// </summary>
[System.Serializable]
public class ChangeJoystickSize : UnityEngine.MonoBehaviour
{
	public ChangeJoystickSize() {
	}
	
	public virtual void Awake()
	{
		if (UnityEngine.Screen.height == 1024 || UnityEngine.Screen.width == 1024 || UnityEngine.Screen.height == 2048 || UnityEngine.Screen.width == 2048)
		{
			float newWidth = 258;
			// `Rect` is a struct, so each field is changed on a copy that is then written back to
			// `pixelInset`.
			UnityEngine.Rect widthInset = this.guiTexture.pixelInset;
			widthInset.width = newWidth;
			this.guiTexture.pixelInset = widthInset;
			float newHeight = 225;
			UnityEngine.Rect heightInset = this.guiTexture.pixelInset;
			heightInset.height = newHeight;
			this.guiTexture.pixelInset = heightInset;
			float newX = 150;
			UnityEngine.Rect xInset = this.guiTexture.pixelInset;
			xInset.x = newX;
			this.guiTexture.pixelInset = xInset;
			float newY = 60;
			UnityEngine.Rect yInset = this.guiTexture.pixelInset;
			yInset.y = newY;
			this.guiTexture.pixelInset = yInset;
		}
		
	}
	
	public virtual void Main() {
	}
}
