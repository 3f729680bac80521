/*
 * A pickup whose type is drawn at spawn only from the effects not already in force, with its
 * sprite set to match; it starts moving up at 1.5 units per second and destroys itself once its y
 * drops below -4.3.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item : MonoBehaviour
{
    public enum ItemType
    {
        Bar,
        Fever,
        Shoot,
        Snake
    };

    [Header("Item Sprites")]
    public Sprite barSprite;
    public Sprite feverSprite;
    public Sprite shootSprite;
    public Sprite snakeSprite;
    
    public ItemType itemType;

    public SpriteRenderer spriteRenderer;

    private void Awake()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector3(0, 1.5f, 0);

        List<ItemType> itemList = new List<ItemType>();
        // Bar is offered only while the bar is narrower than its wide size.
        if (GameController.Instance.bar.Size < GameController.Instance.balanceData.barWideSize)
            itemList.Add(ItemType.Bar);

        if (!(GameController.Instance.PrimarySnake.FeverMode))
            itemList.Add(ItemType.Fever);

        if (!(GameController.Instance.bar.ShootMode))
            itemList.Add(ItemType.Shoot);

        // Snake is always a candidate, so the list is never empty, and Random.Range's exclusive
        // upper bound picks evenly among the entries.
        itemList.Add(ItemType.Snake);

        itemType = itemList[Random.Range(0, itemList.Count)];

        if (itemType == ItemType.Bar)
            spriteRenderer.sprite = barSprite;

        if (itemType == ItemType.Fever)
            spriteRenderer.sprite = feverSprite;

        if (itemType == ItemType.Shoot)
            spriteRenderer.sprite = shootSprite;

        if (itemType == ItemType.Snake)
            spriteRenderer.sprite = snakeSprite;
    }

    private void Update()
    {
        if (transform.position.y < -4.3f)
            Destroy(gameObject);
    }
}
