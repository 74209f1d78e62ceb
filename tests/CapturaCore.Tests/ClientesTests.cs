/*
 * Tests the client records. AtualizaImagem creates a client and a per-user link holding image
 * names and positions, and UsuCliDAO deletes one user's link. Persistencia builds inserts or
 * updates from column items, and the test checks the result through the ObterCliente command and
 * through a raw data adapter.
 */
using System.Data;
using System.Data.SQLite;
using Captura.Core.BD;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Xunit;

namespace Captura.Core.Tests
{
    public class ClientesTests : Cenario
    {
        [Fact]
        public void AtualizaImagemGravaClienteEDisposicao()
        {
            Rodar(new AtualizaImagem("ana", "CLI1", "logo.gif", "fundo.gif", "rodape.gif", "E", "D"));
            // A second call for the same user and client replaces the link: a new logo and
            // position and an empty background. This is why the expected string ends in a space.
            Rodar(new AtualizaImagem("ana", "CLI1", "logo2.gif", "", "rodape.gif", "C", "D"));
            // The client created by AtualizaImagem takes its code as its name.
            Assert.Equal("CLI1", Rodar(new ObterCliente("CLI1")).Clientes.Nome);
            UsuCli usucli = Rodar(new ObterUsuCli("ana", "CLI1")).UsuCli;
            Assert.Equal("logo2.gif C rodape.gif D ",
                usucli.Nome_Logo + " " + usucli.Pos_Logo + " " + usucli.Nome_Rodape + " " + usucli.Pos_Rodape + " " + usucli.Nome_Fundo);
            // A link exists only for the user who created it, and an unknown client reads back as
            // null.
            Assert.Null(Rodar(new ObterUsuCli("bia", "CLI1")).UsuCli);
            Assert.Null(Rodar(new ObterCliente("CLI2")).Clientes);

            // Excluir o vínculo de um usuário deixa o dos outros usuários do mesmo cliente.
            Rodar(new AtualizaImagem("bia", "CLI1", "logo.gif", "", "", "E", "D"));
            // Deletes through the DAO with the record read for ana; bia's link, created just
            // before, must survive.
            new UsuCliDAO().ExcluirUsuCli(usucli);
            Assert.Null(Rodar(new ObterUsuCli("ana", "CLI1")).UsuCli);
            Assert.Equal("logo.gif", Rodar(new ObterUsuCli("bia", "CLI1")).UsuCli.Nome_Logo);
        }

        [Fact]
        public void PersistenciaIncluiChaveNovaEAlteraSoARegistrada()
        {
            // The first two calls insert new keys. The third call reuses CLI1, so it must update
            // that row rather than add one, as the count of 2 below confirms.
            Gravar("CLI1", "Clínica", "");
            Gravar("CLI2", "Laboratório", 2.5);
            Gravar("CLI1", "Clínica d'Ouro", 3.75);
            // The apostrophe in the name comes back intact, and the numbers read back with a point
            // even though the culture is pt-BR.
            Assert.Equal("Clínica d'Ouro 3.75", Ler("CLI1"));
            Assert.Equal("Laboratório 2.5", Ler("CLI2"));

            // O adaptador devolvido ainda lê a base, e um parâmetro nulo vira DBNull.
            DataSet lidos = new DataSet();
            ((SQLiteDataAdapter)BDFactory.GetAdapter().GetDataAdapter("SELECT nome FROM CLIENTES")).Fill(lidos);
            Assert.Equal(2, lidos.Tables[0].Rows.Count);
            // No assertion follows: passing a null value must simply not throw.
            new Persistencia().AdicionarParametroStoredProcedure("@sislab", null, true);
        }

        private string Ler(string cliente)
        {
            Clientes lido = Rodar(new ObterCliente(cliente)).Clientes;
            return lido.Nome + " " + lido.SisLab;
        }

        // A chave vem por último: na alteração ela sai da lista de colunas.
        private static void Gravar(string cliente, string nome, object sislab)
        {
            Persistencia persistencia = new Persistencia();
            persistencia.TabelaPersistencia = "CLIENTES";
            persistencia.AutoIncremento = false;
            persistencia.AdicionarItemPersistencia("nome", nome);
            persistencia.AdicionarItemPersistencia("sislab", sislab, false, true);
            persistencia.AdicionarItemPersistencia("cliente", cliente, true);
            // Persistir gets the key column and value; a key not yet stored is inserted and an
            // existing one is updated, as the calls above show.
            persistencia.Persistir("cliente", cliente);
        }
    }
}
