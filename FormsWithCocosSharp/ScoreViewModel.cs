/*
 * Holds three score lists (easy, medium, hard) of Score rows for data binding, each an observable
 * collection so bound views update as rows are added or cleared. Callers pass position, name and
 * score strings to the add methods, and each Score builds its display text once when constructed.
 * A row is coloured orange when its name matches profile.pseudo and dark blue otherwise. cleanData
 * empties the current collections instead of replacing them, so views bound to those instances
 * stay attached.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FormsWithCocosSharp
{
    public class scoreViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<Score> _scoreE;
        private ObservableCollection<Score> _scoreM;
        private ObservableCollection<Score> _scoreH;

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the notification is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Assigning a new collection raises a change so views rebind, while the add and clear
        /// methods change the current instance and rely on the collection's own notifications.
        /// </summary>
        public ObservableCollection<Score> scoreE
        {
            get { return _scoreE; }
            set
            {
                _scoreE = value;
                RaisePropertyChanged("scoreE");
            }
        }

        public ObservableCollection<Score> scoreM
        {
            get { return _scoreM; }
            set
            {
                _scoreM = value;
                RaisePropertyChanged("scoreM");
            }
        }

        public ObservableCollection<Score> scoreH
        {
            get { return _scoreH; }
            set
            {
                _scoreH = value;
                RaisePropertyChanged("scoreH");
            }
        }

        public scoreViewModel()
        {
            _scoreE = new ObservableCollection<Score>();
            _scoreM = new ObservableCollection<Score>();
            _scoreH = new ObservableCollection<Score>();
        }

        public void cleanData()
        {
            _scoreE.Clear();
            _scoreM.Clear();
            _scoreH.Clear();
        }

        /// <summary>
        /// Arguments arrive as position, name, score but Score takes score, name, position, so the
        /// order is swapped on the way in; addMedium and addHard do the same.
        /// </summary>
        public void addEasy(string pos, string pseu, string sc)
        {
            _scoreE.Add(new Score(sc, pseu, pos));
        }

        public void addMedium(string pos, string pseu, string sc)
        {
            _scoreM.Add(new Score(sc, pseu, pos));
        }

        public void addHard(string pos, string pseu, string sc)
        {
            _scoreH.Add(new Score(sc, pseu, pos));
        }

    }

    public class Score : INotifyPropertyChanged
    {
        private Color _TextColor;

        public event PropertyChangedEventHandler PropertyChanged;

        private string _pos = "";
        private string _score = "";
        private string _pseudo = "";
        private string _toPrint;

        /// <summary>
        /// Parameters are score, name and position, in that order.
        /// </summary>
        public Score(string s, string n, string p)
        {
            _score = s;
            _pseudo = n;
            _pos = p;
            // Example: position "1", name "Bob", score "120" gives "1. Bob 120".
            _toPrint = _pos + ". " + _pseudo + " " + _score;
            _TextColor = Color.DarkBlue;
            // A null or empty profile name skips the match, so a row with an empty name is never
            // highlighted.
            if (!string.IsNullOrEmpty(profile.pseudo))
            {
                if (n == profile.pseudo)
                {
                    _TextColor = Color.Orange;
                }
            }

        }

        public Color TextColor
        {
            get
            {
                return _TextColor;
            }

            set
            {
                _TextColor = value;
                RaisePropertyChanged("TextColor");
            }

        }

        public string toPrint
        {
            get { return _toPrint; }
            set
            {
                _toPrint = value;
                RaisePropertyChanged("toPrint");
            }
        }


        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
