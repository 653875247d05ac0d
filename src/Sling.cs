/*
 * Applies the selected skins to the sling and ball sprites. It reads the 0-based selection of the
 * two shops on ShopCanvas. Awake finds the shops, Start applies the skins, and SkinItem.Select
 * calls OnChange again whenever the selection changes.
 */
using UnityEngine;

public class Sling : MonoBehaviour
{
    public SpriteRenderer Patch;    //弹弓的皮肤
    public SpriteRenderer Ball;

    public PopShop PatchCanvas;
    public PopShop BallCanvas;

    public Sprite[] PatchSprites;
    public Sprite[] BallSprites;


    private void Awake()
    {
        // ShopCanvas must already exist, because its Ball and Sling children supply the two shops.
        BallCanvas = FindObjectOfType<ShopCanvas>().Ball.GetComponent<PopShop>();
        PatchCanvas = FindObjectOfType<ShopCanvas>().Sling.GetComponent<PopShop>();
    }

    private void Start()
    {
        OnChange();     
    }

    //通知变化
    public void OnChange()
    {        
        if (!Patch)
        {
            // Missing renderers are looked up by hierarchy: the patch by the child name "Patch"
            // and the ball as the last child.
            Patch = transform.Find("Patch").GetComponent<SpriteRenderer>();
        }
        if (!Ball)
        {
            Ball = transform.GetChild(transform.childCount - 1).GetComponent<SpriteRenderer>();
        }
        // Each sprite array needs at least as many entries as its shop's count (27 and 12),
        // because the selection indexes it directly.
        Patch.sprite = PatchSprites[PatchCanvas.CurSelect];
        Ball.sprite = BallSprites[BallCanvas.CurSelect];
        print("PatchCanvas.CurSelect==="+PatchCanvas.CurSelect+ "   BallCanvas.CurSelect==="+BallCanvas.CurSelect);
    }

    public void TestUseBall(int index)
    {
        if (!Ball)
        {
            Ball = transform.GetChild(transform.childCount - 1).GetComponent<SpriteRenderer>();
        }
        Ball.sprite = BallSprites[index];
    }

}
