using UnityEngine;

/// <summary>
/// Stretches the sprite to fill the main orthographic camera's view exactly. x and y scale
/// separately, so the aspect ratio is not kept. Size 5 on 1080×1920 gives 10 by 5.625 world units.
/// </summary>
public class ScaleBG : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Resize();
    }

    void Resize()
    {
        var _sr = GetComponent<SpriteRenderer>();
        if (_sr == null) return;

        //Reset the scale = 1
        transform.localScale = new Vector3(1f, 1f, 1f);

        //Image Size :
        var width = _sr.sprite.bounds.size.x;
        var height = _sr.sprite.bounds.size.y;

        var worldScreenHeight = Camera.main.orthographicSize * 2f;
        //Camera width = heigth * ratio
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        //width
        var _xScale = transform.localScale;
        _xScale.x = worldScreenWidth / width;
        transform.localScale = _xScale;

        //height
        var _yScale = transform.localScale;
        _yScale.y = worldScreenHeight / height;
        transform.localScale = _yScale;
    }
}
