/*
 * Scores a destroyed block: adds one to Score and BreakedBlock, plays the brick sound, spawns an
 * item where the block was when it is an OctaBlock, and removes the block from the block holder's
 * list.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class OnBlockDestroyed : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<Block>("OnBlockDestroyed", new Callback<Block>(Execute));
    }

    private void Execute(Block block)
    {
        GameController.Instance.Score += 1;
        GameController.Instance.BreakedBlock += 1;

        GameController.Instance.soundManager.PlaySound("Brick", 1f, 1f, false);

        if (block.blockType == Block.BlockType.OctaBlock)
        {
            Item item = GameObject.Instantiate(GameController.Instance.itemPrefab).GetComponent<Item>();
            item.transform.position = block.transform.position;
        }

        GameController.Instance.blockHolder.blocks.Remove(block);
    }
}
