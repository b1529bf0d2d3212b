/*
 * A parameterless delegate type returning nothing, declared in the popup namespace.
 */
namespace MisaZa.Views.CommanPages
{
    public delegate void PopupCloseEvent();
}
