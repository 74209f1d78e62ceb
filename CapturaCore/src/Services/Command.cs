/*
 * Base for service operations. Execute is internal, so callers outside this assembly run commands
 * through CommandHandler.Run.
 */
namespace Captura.Core.Services
{
    public abstract class Command
    {
        #region Execute

        internal abstract void Execute();

        #endregion
    }
}
