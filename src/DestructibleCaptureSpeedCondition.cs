/*
 * Timed capture-speed modifier that applies captureSpeed to a given speed by adding or
 * multiplying, and records its sender and aura.
 */
using UnityEngine;

[System.Serializable]
public class DestructibleCaptureSpeedCondition : DestructibleCondition
{
    float captureSpeed;
    StatBlendMode blendMode;

    /// <summary>
    /// The base receives captureSpeed as its amount and no aura; the aura argument then replaces
    /// that.
    /// </summary>
    public DestructibleCaptureSpeedCondition(SpellData spellData, float captureSpeed, double duration, StatBlendMode blendMode, PlayerTargetType aura, PlayerController sender)
        : base(spellData, captureSpeed, duration, PlayerTargetType.None, LaneTargetType.Targeted, false)
    {
        this.captureSpeed = captureSpeed;
        this.blendMode = blendMode;
        this.aura = aura;
        this.sender = sender;
    }

    public PlayerController sender { get; private set; }

    public override bool IsExpired()
    {
        return !permanent && endTime < TimeManager.instance.networkTime;
    }

    public float ModifyCaptureSpeed(float currentSpeed)
    {
        // Example: a speed of 2 with Add 0.5 gives 2.5, and with Multiply 1.5 gives 3; any other
        // blend mode gives 0.
        switch(blendMode)
        {
            case StatBlendMode.Add:
                return currentSpeed += captureSpeed;
            case StatBlendMode.Multiply:
                return currentSpeed *= captureSpeed;
        }

        return 0f;
    }

}
