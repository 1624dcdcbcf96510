/// <summary>
/// Trap kinds with explicit values 1 and 2; the value zero names no member.
/// </summary>
public enum TrapType {
    normal = 1,
    Wall = 2
}
