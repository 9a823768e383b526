// Stands in for DLSUpdateServiceWrapper.exe, the update service helper. The program only checks that
// the file is there; updates are fetched by the program itself, so this has nothing to do.
static class Program
{
    static void Main()
    {
    }
}
