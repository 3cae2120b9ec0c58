/// <summary>
/// What a property/state read pass loads.
/// </summary>
internal enum TPSAction
{
    ReadPS,
    ReadGlobals,
}
