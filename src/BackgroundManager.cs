/*
 * Scrolls the background texture each frame, vertically at ten times the speed while the slot
 * machine's running3 flag is set and horizontally otherwise.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

    public Material backgroundMat;
    float xPos = 0f;
    float yPos = 0f;
    float speed = 0.5f;

    void Update()
    {
        if (SlotMachineProgram.singleton.running3)
        {
            yPos += Time.deltaTime * 10 * speed;
            // Subtracting 1 keeps the offset between 0 and 1 without losing the fractional part.
            if (yPos > 1)
                yPos--;
        }
        else
        {
            xPos += Time.deltaTime * speed;
            if (xPos > 1)
                xPos--;
        }


        backgroundMat.SetTextureOffset("_MainTex", new Vector2(xPos, yPos));
    }
}
