/*
 * Adds nothing to ManController, so the player uses its behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : ManController {
}
