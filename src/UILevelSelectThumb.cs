using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level thumb in the level select panel, with its selection highlight and lock image.
/// </summary>
public class UILevelSelectThumb : MonoBehaviour
{
    public Image selectedImage;
    public Image lockImage;
}
