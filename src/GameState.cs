/*
 * Enums for animation state, game state and move direction. GameState sets explicit values: Other
 * is 0 and Playing is 1.
 */
using UnityEngine;

public enum AniState
{
    run,
    up,
    down,
    stand
}

public enum GameState
{
    Other=0,
    Playing=1,
}

public enum MoveDirection
{
    Null,
    right,
    left,
    up,
    down,
    leftRight,
    upDown,
    leftDown,
    rightUp,
    leftUp,
    rightDown,
    leftDown_RightUp,
    leftUp_RightDown,
    rotate
}
