/// <summary>
/// The three axes X, Y and Z; SkinPopupUI's shine rotates about Z.
/// </summary>
public enum TransformAxis
{
    X,
    Y,
    Z
}
