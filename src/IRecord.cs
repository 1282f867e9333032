/// <summary>
/// Declares an object that reports readiness, returns an untyped value and resets.
/// </summary>
internal interface IRecord
{
bool IsReady();
object GetValue();
void Reset();
}
