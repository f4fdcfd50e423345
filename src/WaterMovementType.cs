/*
 * Four ways water can move: directional, island, flow map or still.
 */
using UnityEngine;

public enum WaterMovementType {directional, island, flowmap, still};
