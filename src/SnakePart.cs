/*
 * One segment of a snake chain, linked through parent and child with the head at the root. Each
 * physics step a part moves to a point from the head's position history, further back the higher
 * its index, and faces along the trail. Color, explosion and destruction pass down the chain
 * through the child links.
 */
using UnityEngine;

public class SnakePart : MonoBehaviour
{
    public enum SnakeType
    {
        Head,
        Tail
    }

    [System.NonSerialized]
    public SnakeType snakeType = SnakeType.Tail;

	[System.NonSerialized]
	public SnakePart parent;

	[System.NonSerialized]
	public SnakePart child;

	[System.NonSerialized]
    public SpriteRenderer spriteRenderer;
	private Vector3 velocity;
    public int index;

	
	protected void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = GameController.Instance.CurrentSkinData.bodySprites[0];
        spriteRenderer.sortingOrder = 3000;
	}

	private void OnDestroy()
	{
		if(child != null)
			Destroy(child.gameObject);
	}

    public void AddPart(SnakePart part)
    {
        // Links the part after this one, numbers it one higher, sorts it beneath, picks its body
        // sprite, and places it at once rather than waiting for the next physics step.
        part.parent = this;
        child = part;
        child.index = index + 1;
        child.spriteRenderer.sortingOrder = 3000 - child.index;
        child.spriteRenderer.sprite = GameController.Instance.CurrentSkinData.GetBodySpriteByIndex(child.index);
        child.FixedUpdate();
    }

	public void FixedUpdate()
	{
        try
        {
            // The spacing in history entries shrinks as speed grows, so parts stay about the same
            // distance apart: at speed 8, seg is 6 and part 2 reads entries 9 and 10.
            int seg = MathUtils.ToInt(48 / Head.Speed);
            Vector3 point1 = Head.Positions[(index * seg) - 3];
            Vector3 point2 = Head.Positions[(index * seg) - 2];
            
            transform.position = point1;
            transform.localEulerAngles = new Vector3(0f, 0f, Vector2.SignedAngle(Vector2.up, point1 - point2));
        }
        catch
        {

        }
	}

    public void Explode()
    {
        GameController.Instance.effectManager.PlayEffect("Die", transform.position);

        if (child != null)
            child.Explode();

        gameObject.SetActive(false);
    }
    
    public Color32 SnakeColor
    {
        get
        {
            return spriteRenderer.material.color;
        }
        set
        {
            spriteRenderer.material.color = value;
            if (child != null)
                child.SnakeColor = value;
        }
    }
    
    public Vector3 Velocity
	{
		get { return velocity; }
		set { velocity = value; }
	}

	public Snake Head
	{
		get
		{
			// The head is the part with no parent; this cast gives null if that part is not a
			// Snake.
			if (parent == null)
				return (this as Snake);

			return parent.Head;
		}
	}
	
	public SnakePart Tail
	{
		get
		{
			if (child == null)
				return this;

			return child.Tail;
		}
	}
}
