/// <summary>
/// Declares one parameterless, resultless operation, Execute, for implementers to run.
/// </summary>
internal interface ITask
{
void Execute();
}
