// Stands in for Android starting the app: the entry point of a head built as a program on this machine
// (stubs/Android/Head.targets compiles this file into the head). It hands the head to the phone
// stand-in, which starts the MainLauncher activity and reads touch commands from standard input.
internal static class AndroidHeadProgram
{
    private static int Main(string[] args) => AndroidPhone.Launcher.Run(typeof(AndroidHeadProgram).Assembly, args);
}
