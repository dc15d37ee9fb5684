/*
 * Holds one key/value entry with display extras: a colour, an image, a total, a quantity, two
 * dates and selection flags. It derives from ModelBase, so the setters for valor, img, total,
 * totVisivel, quantVisivel, data1 and data2 raise PropertyChanged and bound views refresh. The
 * remaining properties are plain and notify nobody.
 */
using System;

namespace SiClientServ.MyModels
{
    public class ChaveValorDado : ModelBase
    {
        public int id { get; set; }
        public int idInfo { get; set; } //muda para entidade pai do campo. ex. venda do prod NCM esse campo vai te o id da venda

        public string chave { get; set; }
        string _valor;
        public string valor
        {
            get { return _valor; }
            set
            {
                _valor = value;
                OnPropertyChanged("valor");
            }
        }

        public string corFonte { get; set; }
        string _img;
        public string img
        {
            get { return _img; }
            set
            {
                _img = value;
                OnPropertyChanged("img");
            }
        }

        decimal _total;
        public decimal total
        {
            get { return _total; }
            set
            {
                _total = value;
                OnPropertyChanged("total");
            }
        }

        bool _totVisivel;
        public bool totVisivel
        {
            get { return _totVisivel; }
            set
            {
                _totVisivel = value;
                OnPropertyChanged("totVisivel");
            }
        }

        /// <summary>
        /// Setting quant raises no notification, unlike quantVisivel below, so a view bound to
        /// quant won't refresh when it changes.
        /// </summary>
        public int quant { get; set; }
        bool _quantVisivel;
        public bool quantVisivel
        {
            get { return _quantVisivel; }
            set
            {
                _quantVisivel = value;
                OnPropertyChanged("quantVisivel");
            }
        }

        public bool sel { get; set; }
        public bool selUnica { get; set; }

        /// <summary>
        /// The setter only stores the value and raises no PropertyChanged, unlike the other backed
        /// properties.
        /// </summary>
        int _acessos;
        public int acessos
        {
            get { return _acessos; }
            set
            {
                _acessos = value;
            }
        }

        DateTime _data1;
        public DateTime data1
        {
            get { return _data1; }
            set
            {
                _data1 = value;
                OnPropertyChanged("data1");
            }
        }

        DateTime _data2;
        public DateTime data2
        {
            get { return _data2; }
            set
            {
                _data2 = value;
                OnPropertyChanged("data2");
            }
        }

        /// <summary>
        /// Falls back to the key when the value is null or empty. For example, chave "Cor" with
        /// valor "" gives "Cor". With both null the result is "".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(valor))
                return chave ?? "";

            return valor ?? "";
        }
    }
}
