/*
 * Seat view that reuses the whole TLMN seat view unchanged under its own type.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerViewPoker : PlayerViewTLMN {
}
