/*
 * Calls the command's Execute directly, with no catching, so any exception reaches the caller.
 */
namespace Captura.Core.Services
{
    public class CommandHandler
    {
        #region Methods

        public void Run(Command command)
        {
            command.Execute();
        }

        #endregion
    }
}
