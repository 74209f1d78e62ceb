/*
 * Base class for the core tests. Its constructor calls Ambiente.Preparar, and xUnit creates a new
 * instance for every test, so each test gets a new registry and SQLite base. Rodar runs a command
 * and hands the same command back, so its result properties can be read in one expression.
 * NovoUsuario and NovoDoc build minimal records for the tests.
 */
using System;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura.Core.Tests
{
    /// <summary>Base das classes de teste: ambiente novo por teste e os comandos rodados pelo CommandHandler.</summary>
    public abstract class Cenario
    {
        private readonly CommandHandler _handler = new CommandHandler();

        protected Cenario()
        {
            Ambiente.Preparar();
        }

        protected T Rodar<T>(T comando) where T : Command
        {
            _handler.Run(comando);
            // Returning the command typed as T lets callers chain straight into its result fields.
            return comando;
        }

        protected static Usuario NovoUsuario(string login)
        {
            Usuario usuario = new Usuario();
            usuario.Login = login;
            usuario.Senha = "abc123";
            usuario.Nome = "Usuário " + login;
            usuario.Pasta_entrada = 1;
            return usuario;
        }

        protected static Docs NovoDoc(string login, string documento, string titulo, int pasta, string situacao)
        {
            // Every document belongs to client CLI1 with service RE and a fixed date; its last
            // argument, "S", is what DocumentosTests reads back as MostraCabRodape.
            return new Docs("CLI1", login, documento, "RE", titulo, new DateTime(2024, 5, 6, 7, 8, 9),
                situacao, pasta, "<p>texto</p>", "", "S");
        }
    }
}
