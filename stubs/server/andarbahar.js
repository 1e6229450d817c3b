// Stand-in for the game server: Andar Bahar. One table clock for every player: 45 s of betting as the client
// counts (45 to 0), then the deal: a main card and cards dealt to Andar and Bahar in turn, Andar first, until a
// card of the main card's rank. The first card dealt never matches, so each side holds a card (lasttakeresult
// names the last card of each). Bets are the client's 24 betName keys; wins return the stake times PAY.
const ROUND = 45;
const SUITS = ['l', 'c', 'k', 'f'];
const KEYS = ['Under', 'Bahar', '1', '2', '3', '4', '5', '6', '7', '8', '9', '10', '11', '12', '13',
  'l', 'c', 'k', 'f', 'cl', 'fk', 'A_To_6', 'Only7', '8_To_K'];
const PAY = { Under: 2, Bahar: 2, rank: 12, suit: 3, cl: 2, fk: 2, A_To_6: 2, Only7: 12, '8_To_K': 2 };
const LIMIT = { Under: 10000, Bahar: 10000 }; // the others: 1000

module.exports = server => {
  const prefix = 'ANDAR_BAHAR_';
  const players = {}; // user._id -> { bet: this round's bet_details, ticket, pending: unclaimed win }
  const history = []; // main cards, newest first
  let round = { id: 1000, start: Date.now() };

  const player = user => players[user._id] || (players[user._id] = { bet: null, pending: null });
  const card = i => SUITS[Math.floor(i / 13)] + '-' + (i % 13 + 1);
  const total = bet => KEYS.reduce((s, k) => s + bet[k], 0);
  // bet_details in the key order SetLastBet reads: "1".."13" first (JavaScript puts integer keys first), then the rest
  const ordered = bet => Object.fromEntries(KEYS.map(k => [k, bet ? bet[k] : 0]));

  function wins(key, main, andar) {
    const suit = main[0], rank = Number(main.slice(2));
    if (key === 'Under' || key === 'Bahar') return andar === (key === 'Under');
    if (SUITS.includes(key)) return key === suit;
    if (key === 'cl' || key === 'fk') return key.includes(suit);
    if (key === 'A_To_6') return rank <= 6;
    if (key === 'Only7') return rank === 7;
    if (key === '8_To_K') return rank >= 8;
    return Number(key) === rank;
  }
  const pay = key => PAY[key] || (SUITS.includes(key) ? PAY.suit : PAY.rank);

  function draw() {
    const deck = [...Array(52).keys()];
    let main, first;
    do {
      for (let i = deck.length - 1; i > 0; i--) {
        const j = server.random(i + 1);
        [deck[i], deck[j]] = [deck[j], deck[i]];
      }
      main = deck[51];
      first = deck.findIndex(c => c % 13 === main % 13);
    } while (first === 0);
    return { main: card(main), deal: deck.slice(0, first + 1).map(card), andar: first % 2 === 0 };
  }

  function deal() {
    const result = draw();
    round = { id: round.id + 1, start: Date.now() };
    history.unshift(result.main + '|' + (result.andar ? 0 : 1));
    history.length = Math.min(history.length, 5);
    const open = server.users.filter(u => u.table === prefix && u.socket);
    for (const u of open) server.send(u, prefix + 'START_SPIN', { timer: ROUND, win_card: result.main, reward: 0, deal_card: result.deal });
    const andarCards = result.deal.filter((c, i) => i % 2 === 0), baharCards = result.deal.filter((c, i) => i % 2 === 1);
    for (const u of server.users) {
      const p = player(u);
      if (!p.bet) continue;
      const won = KEYS.filter(k => p.bet[k] > 0 && wins(k, result.main, result.andar));
      const win = won.reduce((s, k) => s + p.bet[k] * pay(k), 0);
      if (win > 0) {
        p.pending = {
          win, won, bet: p.bet, result: {
            cards: result.main, last_andar: andarCards[andarCards.length - 1], last_bahar: baharCards[baharCards.length - 1],
            last_card_throw: result.andar ? 'Under' : 'Bahar',
          },
        };
        if (open.includes(u)) server.send(u, prefix + 'WIN', { ticket_id: [p.ticket], win_card: won, win_amount: win, total_bet_amount: total(p.bet), user_id: u._id, take: true });
      }
      p.bet = null;
    }
  }
  deal();
  setInterval(deal, (ROUND + 1) * 1000);

  return {
    prefix,
    GAME_INFO(user) {
      const p = player(user), take = !!p.pending;
      const bet = take ? p.pending.bet : p.bet;
      const data = {
        game_state: 'game_timer_start', game_id: 'AB' + round.id, take, win_card: history[0].split('|')[0],
        total_wallet: user.chips, user_total_bet_amount: bet ? total(bet) : 0, win: take ? p.pending.win : 0,
        timer: Math.max(1, ROUND - Math.ceil((Date.now() - round.start) / 1000)),
        last_win_cards: history,
        lastbet: { bet_details: ordered(bet), track_info: { win_card: take ? p.pending.won : [] } },
      };
      if (take) data.lasttakeresult = p.pending.result;
      server.send(user, prefix + 'GAME_INFO', data);
    },
    // The whole bet of the round: it replaces the last one, and the wallet pays the difference.
    PLACE_BET(user, data) {
      const p = player(user), sent = data.bet_details || {};
      const refuse = msg => server.send(user, prefix + 'PLACE_BET', '', { err: true, msg });
      const bet = Object.fromEntries(KEYS.map(k => [k, Number(sent[k] || 0)]));
      if (p.pending) return refuse('Take your win first');
      if (KEYS.some(k => !Number.isInteger(bet[k]) || bet[k] < 0 || bet[k] > (LIMIT[k] || 1000))) return refuse('Invalid bet');
      if (bet.Under > 0 && bet.Bahar > 0) return refuse('Bet on Andar or Bahar, not both');
      const more = total(bet) - (p.bet ? total(p.bet) : 0);
      if (more > user.chips) return refuse('Insufficient balance');
      user.chips -= more;
      p.bet = total(bet) > 0 ? bet : null;
      p.ticket = 'T' + round.id + user._id;
      server.send(user, prefix + 'PLACE_BET', { ticket_id: p.ticket, game_id: 'AB' + round.id, total_bet_amount: total(bet) });
    },
    CLAIM(user) {
      const p = player(user);
      if (!p.pending) return server.send(user, prefix + 'CLAIM', '', { err: true, msg: 'No win to take' });
      const win = p.pending.win;
      user.chips += win;
      p.pending = null;
      server.wallet(user);
      server.send(user, prefix + 'CLAIM', { win_amount: win });
    },
  };
};
