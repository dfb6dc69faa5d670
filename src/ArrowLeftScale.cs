/*
 * Sizes and places this object's GUITexture in Awake for three screen sizes. Each matched block
 * overwrites the width, height, x and y of pixelInset, and any other resolution keeps the
 * inspector inset. The 2048 values are twice the 1024 ones, and screens 320 high get their own
 * smaller set.
 */
using System;

[System.Serializable]
public class ArrowLeftScale : UnityEngine.MonoBehaviour
{
    public virtual void Awake()
    {
        // Testing width or height matches a 1024 screen in either orientation.
        if (((UnityEngine.Screen.height == 1024) 
                    || (UnityEngine.Screen.width == 1024)))
        {
            var iPhone8HD1 = 100;
            // Rect is a struct, so pixelInset is read into a copy, changed and assigned back. Each
            // of the four steps starts from the result of the one before.
            UnityEngine.Rect widthInset = this.guiTexture.pixelInset;
            widthInset.width = iPhone8HD1;
            this.guiTexture.pixelInset = widthInset;
            var iPhone8HD2 = 75;
            UnityEngine.Rect heightInset = this.guiTexture.pixelInset;
            heightInset.height = iPhone8HD2;
            this.guiTexture.pixelInset = heightInset;
            var iPhone8HD3 = 20;
            UnityEngine.Rect xInset = this.guiTexture.pixelInset;
            xInset.x = iPhone8HD3;
            this.guiTexture.pixelInset = xInset;
            var iPhone8HD4 = 20;
            UnityEngine.Rect yInset = this.guiTexture.pixelInset;
            yInset.y = iPhone8HD4;
            this.guiTexture.pixelInset = yInset;
        }
        // The blocks are separate ifs, so a screen matching more than one, such as 1024 by 2048,
        // ends with the later block's values.
        if (((UnityEngine.Screen.height == 2048) 
                    || (UnityEngine.Screen.width == 2048)))
        {
            var iPhoneRetina1 = 200;
            UnityEngine.Rect widthInset = this.guiTexture.pixelInset;
            widthInset.width = iPhoneRetina1;
            this.guiTexture.pixelInset = widthInset;
            var iPhoneRetina2 = 150;
            UnityEngine.Rect heightInset = this.guiTexture.pixelInset;
            heightInset.height = iPhoneRetina2;
            this.guiTexture.pixelInset = heightInset;
            var iPhoneRetina3 = 40;
            UnityEngine.Rect xInset = this.guiTexture.pixelInset;
            xInset.x = iPhoneRetina3;
            this.guiTexture.pixelInset = xInset;
            var iPhoneRetina4 = 40;
            UnityEngine.Rect yInset = this.guiTexture.pixelInset;
            yInset.y = iPhoneRetina4;
            this.guiTexture.pixelInset = yInset;
        }
        // Only height is tested, so a screen 320 wide in portrait does not match.
        if ((UnityEngine.Screen.height == 320))
        {
            var iPhone3G1 = 65;
            UnityEngine.Rect widthInset = this.guiTexture.pixelInset;
            widthInset.width = iPhone3G1;
            this.guiTexture.pixelInset = widthInset;
            var iPhone3G2 = 55;
            UnityEngine.Rect heightInset = this.guiTexture.pixelInset;
            heightInset.height = iPhone3G2;
            this.guiTexture.pixelInset = heightInset;
            var iPhone3G3 = 25;
            UnityEngine.Rect xInset = this.guiTexture.pixelInset;
            xInset.x = iPhone3G3;
            this.guiTexture.pixelInset = xInset;
            var iPhone3G4 = 10;
            UnityEngine.Rect yInset = this.guiTexture.pixelInset;
            yInset.y = iPhone3G4;
            this.guiTexture.pixelInset = yInset;
        }
    }

    public virtual void Main()
    {
    }
}
