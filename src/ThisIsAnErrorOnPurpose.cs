/// <summary>
/// An empty public class whose constructor does nothing.
/// </summary>
public class ThisIsAnErrorOnPurpose {
    public ThisIsAnErrorOnPurpose() {
    }
}
