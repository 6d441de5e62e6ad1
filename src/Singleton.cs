// SHELL: to be written
public class Singleton<T> where T : new()
{
}
