/*
 * One item of an open table, with a change-notifying property for each field. Only the first
 * twelve properties raise PropertyChanged, from idPreVenda through idu. The last four (tabelaProd,
 * usuario, idECF, valorUnitProd) just store their value, so views bound to them won't refresh on
 * set. UtilPreVenda.ValidarItemMesa requires idProdutos greater than zero and a non-empty
 * referencia before an item counts as valid.
 */
namespace SiClientServ.MyModels.PreVendas
{
    public class ItemMesaDado : ModelBase
    {
        /// <summary>
        /// Each backing field belongs to exactly one property below. Reading or writing the field
        /// directly skips the notification.
        /// </summary>
        private long _idPreVenda;
        private decimal _totLiquidoPreVenda;
        private int _idProdutos;
        private decimal _quant;
        private string _referencia;
        private int _idVend;
        private string _tamanho;
        private string _composicaoStr;
        private string _descricao;
        private int _idItensPreVenda;
        private int _tagImp;
        private string _idu;
        private string _tabelaProd;
        private string _usuario;
        private int _idECF;
        private decimal _valorUnitProd;

        /// <summary>
        /// Each notifying setter passes its own property name as a literal, so renaming a property
        /// means updating that string too, or listeners receive the old name.
        /// </summary>
        public long idPreVenda //codigo pré-venda
        {
            get
            {
                return _idPreVenda;
            }
            set
            {
                _idPreVenda = value;
                OnPropertyChanged("idPreVenda");
            }
        }

        /// <summary>
        /// Nothing here computes this total from quant and valorUnitProd. It holds whatever value
        /// it is given.
        /// </summary>
        public decimal totLiquidoPreVenda //subTot no app msg
        {
            get
            {
                return _totLiquidoPreVenda;
            }
            set
            {
                _totLiquidoPreVenda = value;
                OnPropertyChanged("totLiquidoPreVenda");
            }
        }

        /// <summary>
        /// ValidarItemMesa treats any value not greater than zero, including the default 0, as a
        /// missing product.
        /// </summary>
        public int idProdutos //produto adicionado
        {
            get
            {
                return _idProdutos;
            }
            set
            {
                _idProdutos = value;
                OnPropertyChanged("idProdutos");
            }
        }

        /// <summary>
        /// Here quant is decimal, not int as in ChaveValorDado, so fractional quantities such as
        /// 0.5 fit.
        /// </summary>
        public decimal quant
        {
            get
            {
                return _quant;
            }
            set
            {
                _quant = value;
                OnPropertyChanged("quant");
            }
        }

        /// <summary>
        /// ValidarItemMesa rejects both null and "" here.
        /// </summary>
        public string referencia
        {
            get
            {
                return _referencia;
            }
            set
            {
                _referencia = value;
                OnPropertyChanged("referencia");
            }
        }

        public int idVend
        {
            get
            {
                return _idVend;
            }
            set
            {
                _idVend = value;
                OnPropertyChanged("idVend");
            }
        }

        public string tamanho
        {
            get
            {
                return _tamanho;
            }
            set
            {
                _tamanho = value;
                OnPropertyChanged("tamanho");
            }
        }

        public string composicaoStr
        {
            get
            {
                return _composicaoStr;
            }
            set
            {
                _composicaoStr = value;
                OnPropertyChanged("composicaoStr");
            }
        }


        public string descricao //descrição de produtos mesa aberta
        {
            get
            {
                return _descricao;
            }
            set
            {
                _descricao = value;
                OnPropertyChanged("descricao");
            }
        }

        /// <summary>
        /// ValidarRemoveItemMesa requires a positive value for this id in DeleteMesa, but this
        /// class enforces nothing itself.
        /// </summary>
        public int idItensPreVenda //codigo do itens da pré-venda
        {
            get
            {
                return _idItensPreVenda;
            }
            set
            {
                _idItensPreVenda = value;
                OnPropertyChanged("idItensPreVenda");
            }
        }

        /// <summary>
        /// The value is stored as a plain int; no range is checked.
        /// </summary>
        public int tagImp
        {
            get
            {
                return _tagImp;
            }
            set
            {
                _tagImp = value;
                OnPropertyChanged("tagImp");
            }
        }

        /// <summary>
        /// A string with notification, like the properties above. This is the last property that
        /// raises PropertyChanged.
        /// </summary>
        public string idu
        {
            get
            {
                return _idu;
            }
            set
            {
                _idu = value;
                OnPropertyChanged("idu");
            }
        }

        /// <summary>
        /// From here to the end the setters raise no PropertyChanged.
        /// </summary>
        public string tabelaProd
        {
            get
            {
                return _tabelaProd;
            }
            set
            {
                _tabelaProd = value;
            }
        }

        public string usuario
        {
            get
            {
                return _usuario;
            }
            set
            {
                _usuario = value;
            }
        }

        public int idECF
        {
            get
            {
                return _idECF;
            }
            set
            {
                _idECF = value;
            }
        }

        /// <summary>
        /// There is no notification here, and totLiquidoPreVenda is not recalculated when this
        /// value changes.
        /// </summary>
        public decimal valorUnitProd
        {
            get
            {
                return _valorUnitProd;
            }
            set
            {
                _valorUnitProd = value;
            }
        }

    }
}
