// SHELL: to be written
public static class GUI_Controller
{
}
