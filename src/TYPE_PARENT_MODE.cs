/// <summary>The tabs of the parent menu, in the order of its bottom buttons.</summary>
public enum TYPE_PARENT_MODE
{
    SOUNDS,
    PROFILE,
    ABOUT
}
