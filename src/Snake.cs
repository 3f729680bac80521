/*
 * Drives the snake's head: each physics step it records its position into a newest-first history
 * that the body parts sample to trail behind it. Status locks or frees the rigidbody, Velocity
 * keeps a constant speed while exposing only direction, and raising Level appends parts and
 * recomputes speed. In Hold the head waits for its target block to be used up, then resumes its
 * last heading.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Snake : SnakePart
{
    public enum SnakeStatus
    {
        Active,
        Hold,
        Freeze
    }

    public GameObject snakePartPrefab;
    public Block targetBlock;
	
	private SnakeStatus status;
	private Rigidbody2D rigidBody;
	
	private float speed = 8f;
    private int level;
    private bool feverMode;

    /// <summary>
    /// Newest first and kept at 5000 entries; Awake fills it so parts have a point to sample before
    /// the head has moved.
    /// </summary>
    [System.NonSerialized]
	public List<Vector3> Positions;

	private Vector2 lastVelocity;
	
	private void Awake()
	{
        base.Awake();
		rigidBody = GetComponent<Rigidbody2D>();

		snakeType = SnakeType.Head;
        feverMode = false;
        Velocity = Vector2.zero;
        speed = GameController.Instance.balanceData.initialSpeed;
        level = GameController.Instance.balanceData.initialLevel;
        index = 0;
        Positions = new List<Vector3>();
        for (int i = 0; i < 5000; i++)
            Positions.Add(transform.position);

        transform.localEulerAngles = Vector3.zero;
        status = SnakeStatus.Hold;
        spriteRenderer.sprite = GameController.Instance.CurrentSkinData.headSprite;
    }

    public void SetPosition(Vector3 vec)
    {
        transform.position = vec;
        for (int i = 0; i < 5000; i++)
            Positions[i] = vec;
    }

	private void FixedUpdate()
	{
		if (status == SnakeStatus.Freeze)
			return;

        // Three points go in per step, newest first: the current position, then points one third
        // and two thirds of the way back to the previous one, so the history is sampled evenly
        // between steps.
        Positions.Insert(0, Vector3.Lerp(transform.position, Positions[0], 0.66f));
        Positions.Insert(0, Vector3.Lerp(transform.position, Positions[1], 0.33f));
        Positions.Insert(0, transform.position);

        // The oldest points are dropped so the history stays at 5000.
        while (Positions.Count > 5000)
			Positions.RemoveAt(Positions.Count - 1);

        if (feverMode)
        {
            if (SnakeColor.a == 255)
            {
                SnakeColor = new Color32(0, 0, 0, 0);
            }
            else
            {
                SnakeColor = "00ff18ff".ToColor32();
            }
        }
        
		switch (status)
		{
			case SnakeStatus.Active:
				transform.localEulerAngles = new Vector3(0f, 0f, Vector2.SignedAngle(Vector2.up, Velocity));
                // Velocity reads a normalized vector, so this catches only a stopped body, which
                // is then sent straight up at full speed.
                if (Velocity.magnitude < 0.01f)
                    Velocity = Vector3.up;
                lastVelocity = Velocity;
                break;
			case SnakeStatus.Hold:
                // Resumes only when the target block is inactive and its Life is zero or below,
                // reusing the heading saved while last Active.
                if (targetBlock != null && !targetBlock.gameObject.activeSelf && targetBlock.Life <= 0)
                {
                    targetBlock = null;
                    Velocity = LastVelocity;
                    Status = SnakeStatus.Active;
                }
                break;
		}
	}

    public void AddSnake()
    {
        // Pops the new part in by scaling it from 0 to 1.5 and back to 1 over about 0.15 s while
        // its material fades in from white, then links it after the current tail.
        SnakePart part = Instantiate(snakePartPrefab).GetComponent<SnakePart>();
        
        part.transform.DOScale(0f, 0f);
        part.transform.DOScale(1.5f, 0.05f).SetEase(Ease.OutSine);
        part.transform.DOScale(1f, 0.05f).SetEase(Ease.InSine).SetDelay(0.1f);
        part.spriteRenderer.material.DOColor(Color.white, 0.3f).From().SetEase(Ease.OutSine);

        Tail.AddPart(part);

        if (GameController.Instance.currentState == GameState.Playing)
            GameController.Instance.effectManager.PlayEffect("Upgrade", part.transform.position);
    }

    public SnakeStatus Status
	{
		get { return status; }
		set
		{
			switch (value)
			{
				case SnakeStatus.Active:
					rigidBody.constraints = RigidbodyConstraints2D.None;
					break;
				case SnakeStatus.Hold:
					rigidBody.constraints = RigidbodyConstraints2D.FreezePosition;
                    break;
				case SnakeStatus.Freeze:
					rigidBody.constraints = RigidbodyConstraints2D.FreezePosition;
					break;
			}
			status = value;
		}
	}

	public Vector2 Velocity
	{
		// Callers see only a direction; the setter rescales any vector to the current speed, so a
		// speed change takes effect at the next assignment.
		get { return rigidBody.velocity.normalized; }
		set { rigidBody.velocity = value.normalized * speed; }
	}

    public Vector2 LastVelocity
    {
        get { return lastVelocity; }
    }

    public bool FeverMode
    {
        get { return feverMode; }
        set { if (!value) SnakeColor = new Color32(0, 0, 0, 0); feverMode = value; }
    }

    public float Speed
    {
        get { return speed; }
    }

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            // Clamps to maximumLevel, then adds one part per level gained; lowering the level
            // removes none. With the default balance, 8 × 1.02^35 ≈ 16, so the speed cap applies
            // from level 36.
            if (value >= GameController.Instance.balanceData.maximumLevel)
                value = GameController.Instance.balanceData.maximumLevel;

            while(level < value)
            {
                level++;
                AddSnake();
            }
            level = value;
            speed = GameController.Instance.balanceData.initialSpeed * Mathf.Pow(GameController.Instance.balanceData.additionalSpeedRatio, Level);
            speed = Mathf.Min(speed, GameController.Instance.balanceData.maximumSpeed);
        }
    }
}
