using UnityEngine;

/// <summary>
/// Seat view of the Xoc Dia table. The table has no turns, so the seat keeps no countdown.
/// </summary>
public class PlayerViewXocDia : PlayerViewBase
{
    protected override void Update()
    {
    }
}
