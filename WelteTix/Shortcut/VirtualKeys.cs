namespace WelteTix.Shortcut
{
    /// <summary>
    /// Windows virtual-key codes used by the shortcut.
    /// </summary>
    public enum VirtualKeys : uint
    {
        Shift = 0x10,
        Control = 0x11,
        Menu = 0x12,
        A = 0x41, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift = 0xA0,
        RightShift = 0xA1,
        LeftControl = 0xA2,
        RightControl = 0xA3,
        LeftMenu = 0xA4,
        RightMenu = 0xA5
    }
}
