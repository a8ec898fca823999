//Physics constants the stats are scaled against
public class STAT_SCALER_CONSTS
{
    public const float _SHOT_GRAVITY = -9.8f;
    public const float _SHOT_SPEED = 24f;
    public const float _PASS_SPEED = 16f;
}
