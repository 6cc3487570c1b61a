/*
 * Caches arrays of reference records (actives, papers, accounts, sub-accounts, document templates,
 * emitents, exchanges, trade places, balances) that callers assign from outside, and answers
 * grouped lookups over five of them. Each GetXBy method builds its string-keyed index on the first
 * call from whatever array is assigned at that moment, then keeps it; later assignments through
 * the setters do not rebuild it, so the arrays should be set before the first lookup. Lookups
 * return a fresh array copy of the matching group, or an empty array when the key is absent.
 */
#pragma warning disable 1591

namespace MarketIndex
{
	using System.Collections.Generic;
	using DrameTix.AD.API;
    
    internal class InstrumentCache
    {
        private Active[] actives;
        private Paper[] papers;
        private Account[] accounts;
        private SubAccount[] subAccounts;
        private DocTemplate[] docTemplates;
        private Emitent[] emitents;
        private Exchange[] exchanges;
        private TradePlace[] tradePlaces;
        private Balance[] balances;

        /// <summary>
        /// Each index stays null until its lookup method first runs; a null field is the only
        /// signal that triggers a build. Keys compare with the default string comparer, so matching
        /// is case-sensitive and ordinal.
        /// </summary>
        private Dictionary<string, List<Emitent>> emitentsByIndustry;
        private Dictionary<string, List<Active>> activesByEmitent;
        private Dictionary<string, List<Active>> activesByType;
        private Dictionary<string, List<Paper>> papersByCode;
        private Dictionary<string, List<Paper>> papersByPlace;
        private Dictionary<string, List<TradePlace>> tradePlacesByExchange;

        public Active[] Actives
        {
            get
            {
                return this.actives;
            }

            set
            {
                this.actives = value;
            }
        }

        public Paper[] Papers
        {
            get
            {
                return this.papers;
            }

            set
            {
                this.papers = value;
            }
        }

        public Account[] Accounts
        {
            get
            {
                return this.accounts;
            }

            set
            {
                this.accounts = value;
            }
        }

        public SubAccount[] SubAccounts
        {
            get
            {
                return this.subAccounts;
            }

            set
            {
                this.subAccounts = value;
            }
        }

        public DocTemplate[] DocTemplates
        {
            get
            {
                return this.docTemplates;
            }

            set
            {
                this.docTemplates = value;
            }
        }

        public Emitent[] Emitents
        {
            get
            {
                return this.emitents;
            }

            set
            {
                this.emitents = value;
            }
        }

        public Exchange[] Exchanges
        {
            get
            {
                return this.exchanges;
            }

            set
            {
                this.exchanges = value;
            }
        }

        /// <summary>
        /// Trade places and balances use explicit get_/set_ methods instead of properties;
        /// BuildTradePlacesByExchange reads its source through get_TradePlaces.
        /// </summary>
        public TradePlace[] get_TradePlaces()
        {
            return tradePlaces;
        }

        public void set_TradePlaces(TradePlace[] e)
        {
            tradePlaces = e;
        }

        /// <summary>
        /// Balances are only stored and returned here; no index is built over them.
        /// </summary>
        public Balance[] get_Balances()
        {
            return balances;
        }

        public void set_Balances(Balance[] e)
        {
            balances = e;
        }

        /// <summary>
        /// Builds papersByCode on first use, then looks up the code. For example, papers with codes
        /// "A", "B", "A" give {"A": [p0, p2], "B": [p1]}, so "A" returns [p0, p2] and "C" returns
        /// an empty array. A null argument makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public Paper[] GetPapersByCode(string e)
        {
            if (papersByCode == null)
                papersByCode = BuildPapersByCode();

            List<Paper> o;
            if (papersByCode.TryGetValue(e, out o))
                return o.ToArray();
            else
                return new Paper[0];
        }

        /// <summary>
        /// Same lazy build and copy pattern as GetPapersByCode, keyed by each paper's place_code.
        /// </summary>
        public Paper[] GetPapersByPlace(string e)
        {
            if (papersByPlace == null)
                papersByPlace = BuildPapersByPlace();

            List<Paper> o;
            if (papersByPlace.TryGetValue(e, out o))
                return o.ToArray();
            else
                return new Paper[0];
        }

        /// <summary>
        /// Groups actives by em_code on first use; unknown emitent codes give an empty array.
        /// </summary>
        public Active[] GetActivesByEmitent(string e)
        {
            if (activesByEmitent == null)
                activesByEmitent = BuildActivesByEmitent();

            List<Active> o;
            if (activesByEmitent.TryGetValue(e, out o))
                return o.ToArray();
            else
                return new Active[0];
        }

        /// <summary>
        /// Groups actives by at_code on first use; returns a copy of the group for the requested
        /// code.
        /// </summary>
        public Active[] GetActivesByType(string e)
        {
            if (activesByType == null)
                activesByType = BuildActivesByType();

            List<Active> o;
            if (activesByType.TryGetValue(e, out o))
                return o.ToArray();
            else
                return new Active[0];
        }

        /// <summary>
        /// Groups emitents by ind_code on first use; the lookup otherwise matches the paper
        /// lookups.
        /// </summary>
        public Emitent[] GetEmitentsByIndustry(string e)
        {
            if (emitentsByIndustry == null)
                emitentsByIndustry = BuildEmitentsByIndustry();

            List<Emitent> o;
            if (emitentsByIndustry.TryGetValue(e, out o))
                return o.ToArray();
            else
                return new Emitent[0];
        }

        /// <summary>
        /// Groups trade places by ex_code on first use. The explicit == true comparison behaves
        /// exactly like the bare TryGetValue test in the other lookups.
        /// </summary>
        public TradePlace[] GetTradePlacesByExchange(string e)
        {
            if (tradePlacesByExchange == null)
                tradePlacesByExchange = BuildTradePlacesByExchange();

            List<TradePlace> o;
            if (tradePlacesByExchange.TryGetValue(e, out o) == true)
                return o.ToArray();
            else
                return new TradePlace[0];
        }

        /// <summary>
        /// One pass over Papers: the first paper seen with a code creates that code's list, and
        /// later papers with the same code are appended, so each group keeps the order of the
        /// source array.
        /// </summary>
        private Dictionary<string, List<Paper>> BuildPapersByCode()
        {
            var dict = new Dictionary<string, List<Paper>>();
            // If Papers has not been assigned, foreach over the null array throws
            // NullReferenceException and papersByCode stays null, so the next call tries the build
            // again.
            foreach (var paper in Papers)
            {
                List<Paper> list;
                // TryGetValue followed by Add on a miss keeps exactly one list per distinct code.
                if (!dict.TryGetValue(paper.p_code, out list))
                {
                    list = new List<Paper>();
                    dict.Add(paper.p_code, list);
                }
                list.Add(paper);
            }
            return dict;
        }

        private Dictionary<string, List<Paper>> BuildPapersByPlace()
        {
            var dict = new Dictionary<string, List<Paper>>();
            foreach (var paper in Papers)
            {
                List<Paper> list;
                if (!dict.TryGetValue(paper.place_code, out list))
                {
                    list = new List<Paper>();
                    dict.Add(paper.place_code, list);
                }
                list.Add(paper);
            }
            return dict;
        }

        private Dictionary<string, List<Active>> BuildActivesByEmitent()
        {
            var dict = new Dictionary<string, List<Active>>();
            // Reads the Actives property, so the index reflects the array assigned before the
            // first GetActivesByEmitent call.
            foreach (var active in Actives)
            {
                List<Active> list;
                if (!dict.TryGetValue(active.em_code, out list))
                {
                    list = new List<Active>();
                    dict.Add(active.em_code, list);
                }
                list.Add(active);
            }
            return dict;
        }

        private Dictionary<string, List<Active>> BuildActivesByType()
        {
            var dict = new Dictionary<string, List<Active>>();
            // Builds a second, independent grouping over the same Actives array, keyed by at_code;
            // an active appears once in each index.
            foreach (var active in Actives)
            {
                List<Active> list;
                if (!dict.TryGetValue(active.at_code, out list))
                {
                    list = new List<Active>();
                    dict.Add(active.at_code, list);
                }
                list.Add(active);
            }
            return dict;
        }

        private Dictionary<string, List<Emitent>> BuildEmitentsByIndustry()
        {
            var dict = new Dictionary<string, List<Emitent>>();
            // Emitents must be assigned before the first GetEmitentsByIndustry call, or this loop
            // throws on the null array.
            foreach (var emitent in Emitents)
            {
                List<Emitent> list;
                if (!dict.TryGetValue(emitent.ind_code, out list))
                {
                    list = new List<Emitent>();
                    dict.Add(emitent.ind_code, list);
                }
                list.Add(emitent);
            }
            return dict;
        }

        private Dictionary<string, List<TradePlace>> BuildTradePlacesByExchange()
        {
            var result = new Dictionary<string, List<TradePlace>>();
            // Reads through get_TradePlaces rather than the field; the result is the same, since
            // the getter returns the field directly.
            foreach (var place in get_TradePlaces())
            {
                List<TradePlace> list;
                if (!result.TryGetValue(place.ex_code, out list))
                {
                    list = new List<TradePlace>();
                    result.Add(place.ex_code, list);
                }
                list.Add(place);
            }
            return result;
        }
    }
}
