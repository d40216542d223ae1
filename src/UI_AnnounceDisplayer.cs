using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the text and image slots of one announcement panel and fills them on request. SetSprite
/// picks from sprites by index, so the list order must match the indexes callers pass.
/// </summary>
public class UI_AnnounceDisplayer : MonoBehaviour
{
    public List<Sprite> sprites;

    //SYSTEM    
    [Header("SYSTEM")]
    public Text title;
    public Text content;
    public Image sprite;

    public void SetTitle(string _title)
    {
        title.text = _title;
    }

    public void SetContent(string _content)
    {
        content.text = _content;
    }

    public void SetSprite(int index)
    {
        sprite.sprite = sprites[index];
    }
}
