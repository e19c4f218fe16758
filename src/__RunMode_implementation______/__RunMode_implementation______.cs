/*
 * At module start, checks whether the first command-line argument is the "[RUNMODE]" marker and
 * the executing assembly is not a DLL. If so, it installs an unhandled-exception handler, titles
 * the console after the executable and drops the marker from CommandLineArgs.
 */
namespace __RunMode_implementation______ {
    public class __RunMode_implementation______ {
        public static void InitModule() {
            __InitModule();
        }
        public static void __InitModule() {
            if (PABCSystem.PABCSystem.CommandLineArgs.Length > 0 && PABCSystem.PABCSystem.CommandLineArgs[0] == "[RUNMODE]" && !PABCSystem.PABCSystem.ExecuteAssemlyIsDll()) {
                System.AppDomain.CurrentDomain.UnhandledException += DbgExceptionHandler;
                if (PABCSystem.PABCSystem.IsConsoleApplication) System.Console.Title = PABCSystem.PABCSystem.ExtractFileName(PABCSystem.PABCSystem.GetEXEFileName());
                var nArgs = new string[PABCSystem.PABCSystem.CommandLineArgs.Length - 1];
                // Shifts the rest down by one: [RUNMODE], a, b becomes a, b.
                for (var i = 1; i <= PABCSystem.PABCSystem.CommandLineArgs.Length - 1; i++) { nArgs[i - 1] = PABCSystem.PABCSystem.CommandLineArgs[i]; }
                PABCSystem.PABCSystem.CommandLineArgs = nArgs;
            }
        }
        public static void DbgExceptionHandler(object sender, System.UnhandledExceptionEventArgs args) {
            var e = (System.Exception)args.ExceptionObject;
            // The registered hook runs first, and only when the runtime is terminating.
            if (args.IsTerminating && PABCSystem.PABCSystem.ExecuteBeforeProcessTerminateIn__Mode != null) PABCSystem.PABCSystem.ExecuteBeforeProcessTerminateIn__Mode(e);
            // Console programs print to standard error and halt on a terminating exception; other
            // programs get the exception rethrown from the handler.
            if (PABCSystem.PABCSystem.IsConsoleApplication) {
                System.Console.Error.Write("Unhandled Exception: " + e.ToString());
                if (args.IsTerminating) PABCSystem.PABCSystem.Halt();
            }
            else throw e;
        }
    }
}
