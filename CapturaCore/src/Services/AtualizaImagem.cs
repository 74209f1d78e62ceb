/*
 * Saves the display settings for one user and client: it first persists a Clientes record built
 * from the client code, then a UsuCli record that links the login and client to the logo, footer
 * and background image names and the logo and footer positions.
 */
using System;
using Captura.Core.BD;
using Captura.Core.Dominio;
using Captura.Core.DAO;

namespace Captura.Core.Services
{
    public class AtualizaImagem : Command
    {
        private string _login;
        private string _cliente;
        private string _logo;
        private string _fundo;
        private string _rodape;
        private string _pos_logo;
        private string _pos_rodape;

        public AtualizaImagem(string login, string cliente, string logo, string fundo, string rodape,string pos_logo ,string pos_rodape)
        {
            _login = login;
            _cliente = cliente;
            _logo = logo;
            _fundo = fundo;
            _rodape = rodape;
            _pos_logo = pos_logo;
            _pos_rodape = pos_rodape;
        }

        internal override void Execute()
        {
            // The client code fills both of the first two Clientes arguments, and the third is
            // empty.
            Clientes cliobj = new Clientes(_cliente, _cliente, String.Empty);
            ClientesDAO cliobjdao = new ClientesDAO();
            cliobjdao.PersistirClientes(cliobj);


            // UsuCli takes the values in a different order from this constructor: logo, logo
            // position, footer, footer position, then background.
            UsuCli usucliobj = new UsuCli(_login, _cliente, _logo, _pos_logo, _rodape, _pos_rodape, _fundo);
            UsuCliDAO usuclidao = new UsuCliDAO();
            usuclidao.PersistirUsuCli(usucliobj);

        }
    }
}
