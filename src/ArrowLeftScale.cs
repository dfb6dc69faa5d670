using System;

/// <summary>
/// Places the left arrow button by screen size in pixels; a size not matched here keeps the inset
/// set in the scene.
/// </summary>
[System.Serializable]
public class ArrowLeftScale : UnityEngine.MonoBehaviour
{
    public virtual void Awake()
    {
        // Either side is tested, so the size applies in both orientations.
        if (((UnityEngine.Screen.height == 1024) 
                    || (UnityEngine.Screen.width == 1024)))
        {
            var iPhone8HD1 = 100;
            // Rect is a struct, so each field is set on a copy that is then written back to
            // pixelInset.
            UnityEngine.Rect rect1 = this.guiTexture.pixelInset;
            rect1.width = iPhone8HD1;
            this.guiTexture.pixelInset = rect1;
            var iPhone8HD2 = 75;
            UnityEngine.Rect rect2 = this.guiTexture.pixelInset;
            rect2.height = iPhone8HD2;
            this.guiTexture.pixelInset = rect2;
            var iPhone8HD3 = 20;
            UnityEngine.Rect rect3 = this.guiTexture.pixelInset;
            rect3.x = iPhone8HD3;
            this.guiTexture.pixelInset = rect3;
            var iPhone8HD4 = 20;
            UnityEngine.Rect rect4 = this.guiTexture.pixelInset;
            rect4.y = iPhone8HD4;
            this.guiTexture.pixelInset = rect4;
        }
        // Every value is double the 1024 set: 200 by 150 at x 40, y 40.
        if (((UnityEngine.Screen.height == 2048) 
                    || (UnityEngine.Screen.width == 2048)))
        {
            var iPhoneRetina1 = 200;
            UnityEngine.Rect rect5 = this.guiTexture.pixelInset;
            rect5.width = iPhoneRetina1;
            this.guiTexture.pixelInset = rect5;
            var iPhoneRetina2 = 150;
            UnityEngine.Rect rect6 = this.guiTexture.pixelInset;
            rect6.height = iPhoneRetina2;
            this.guiTexture.pixelInset = rect6;
            var iPhoneRetina3 = 40;
            UnityEngine.Rect rect7 = this.guiTexture.pixelInset;
            rect7.x = iPhoneRetina3;
            this.guiTexture.pixelInset = rect7;
            var iPhoneRetina4 = 40;
            UnityEngine.Rect rect8 = this.guiTexture.pixelInset;
            rect8.y = iPhoneRetina4;
            this.guiTexture.pixelInset = rect8;
        }
        // Only the height is tested here, unlike the two checks above.
        if ((UnityEngine.Screen.height == 320))
        {
            var iPhone3G1 = 65;
            UnityEngine.Rect rect9 = this.guiTexture.pixelInset;
            rect9.width = iPhone3G1;
            this.guiTexture.pixelInset = rect9;
            var iPhone3G2 = 55;
            UnityEngine.Rect rect10 = this.guiTexture.pixelInset;
            rect10.height = iPhone3G2;
            this.guiTexture.pixelInset = rect10;
            var iPhone3G3 = 25;
            UnityEngine.Rect rect11 = this.guiTexture.pixelInset;
            rect11.x = iPhone3G3;
            this.guiTexture.pixelInset = rect11;
            var iPhone3G4 = 10;
            UnityEngine.Rect rect12 = this.guiTexture.pixelInset;
            rect12.y = iPhone3G4;
            this.guiTexture.pixelInset = rect12;
        }
    }

    public virtual void Main()
    {
    }
}
