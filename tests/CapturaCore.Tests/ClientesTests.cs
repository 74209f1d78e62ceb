using Captura.Core.BD;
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
            Rodar(new AtualizaImagem("ana", "CLI1", "logo2.gif", "", "rodape.gif", "C", "D"));
            Assert.Equal("CLI1", Rodar(new ObterCliente("CLI1")).Clientes.Nome);
            UsuCli usucli = Rodar(new ObterUsuCli("ana", "CLI1")).UsuCli;
            Assert.Equal("logo2.gif C rodape.gif D ",
                usucli.Nome_Logo + " " + usucli.Pos_Logo + " " + usucli.Nome_Rodape + " " + usucli.Pos_Rodape + " " + usucli.Nome_Fundo);
            Assert.Null(Rodar(new ObterUsuCli("bia", "CLI1")).UsuCli);
            Assert.Null(Rodar(new ObterCliente("CLI2")).Clientes);
        }

        [Fact]
        public void PersistenciaIncluiChaveNovaEAlteraSoARegistrada()
        {
            Gravar("CLI1", "Clínica");
            Gravar("CLI2", "Laboratório");
            Gravar("CLI1", "Clínica d'Ouro");
            Assert.Equal("Clínica d'Ouro", Rodar(new ObterCliente("CLI1")).Clientes.Nome);
            Assert.Equal("Laboratório", Rodar(new ObterCliente("CLI2")).Clientes.Nome);
        }

        private static void Gravar(string cliente, string nome)
        {
            Persistencia persistencia = new Persistencia();
            persistencia.TabelaPersistencia = "CLIENTES";
            persistencia.AutoIncremento = false;
            persistencia.AdicionarItemPersistencia("cliente", cliente, true);
            persistencia.AdicionarItemPersistencia("nome", nome);
            persistencia.AdicionarItemPersistencia("sislab", "", false, true);
            persistencia.Persistir("cliente", cliente);
        }
    }
}
