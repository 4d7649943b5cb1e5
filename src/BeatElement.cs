/// <summary>
/// Base for chart elements; GetClone makes a shallow MemberwiseClone copy, so referenced lists stay
/// shared.
/// </summary>
public abstract class BeatElement
{
    /// <summary>
    /// 複製を作成
    /// </summary>
    /// <returns></returns>
    public virtual BeatElement GetClone()
    {
        BeatElement clone = base.MemberwiseClone() as BeatElement;
        return clone;
    }
}
