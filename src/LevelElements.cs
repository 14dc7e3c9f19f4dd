/*
 * The kinds of level element. PlayerController switches on them to pick pickup effects, to play
 * effects for bird and rocket obstacles, and to reset coins.
 */
using UnityEngine;

public enum LevelElements
{
    PICKUP_COIN,
    OBSTACLE_BRICK01,
    OBSTACLE_BRICK02,
    OBSTACLE_CLOUD01,
    OBSTACLE_CLOUD02,
    PICKUP_POWERUP_SPEEDBOOST,
    PICKUP_POWERUP_SHIELD,
    PICKUP_POWERUP_x2,
    PICKUP_POWERUP_x3,
    PICKUP_MAGNET,
    PICKUP_RED_GEM,
    ENEMY_BIRD,
    ENEMY_SPIKE,
    ENEMY_ROCKET,
    ENEMY_KITE,
    WALL
}
