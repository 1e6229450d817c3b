// Stand-in for the game server: Fun Roulette (American wheel, 0-36 and 00, which the client calls 37).
// One 60-second table clock: at its end START_SPIN with the drawn number goes to every open table, then WIN to
// each winner. The wheel spins for the first 10 s of a round (game_state "start_spin"); bets are taken until
// 8 s are left. A bet key is the numbers it covers joined with "-" (00 for 37) or one of the outside names below,
// and pays bet * floor(36 / numbers covered). Wins wait until the user claims them.
const PREFIX = 'ROULETTE_';
const ROUND = 60, SPIN = 10, CLOSED = 8, MIN_BET = 5, MAX_SPOT = 5000;
const range = (from, to, step = 1) => Array.from({ length: Math.floor((to - from) / step) + 1 }, (_, i) => from + i * step);
const RED = [1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36];
const OUTSIDE = {
  Column1: range(1, 34, 3), Column2: range(2, 35, 3), Column3: range(3, 36, 3),
  '1st12': range(1, 12), '2nd12': range(13, 24), '3rd12': range(25, 36),
  '1to18': range(1, 18), Even: range(2, 36, 2), Red: RED,
  Black: range(1, 36).filter(n => !RED.includes(n)), Odd: range(1, 35, 2), '19to36': range(19, 36),
};

function covers(key) {
  if (OUTSIDE[key]) return OUTSIDE[key];
  const numbers = key.split('-').map(k => (k === '00' ? 37 : /^\d+$/.test(k) ? Number(k) : -1));
  return numbers.every(n => n >= 0 && n <= 37) ? numbers : null;
}
const card = n => (n === 37 ? '00' : String(n));

module.exports = server => {
  const players = {}; // user._id -> { bet: {cards, total}, take: {win, result, cards, total} | null, claimed }
  const player = user => players[user._id] || (players[user._id] = { bet: null, take: null, claimed: false });
  const history = range(1, 5).map(() => server.random(38)); // newest first
  let roundStart = Date.now();
  const elapsed = () => (Date.now() - roundStart) / 1000;
  const left = () => ROUND - elapsed();

  setInterval(() => {
    const result = server.random(38);
    history.unshift(result);
    history.length = 5;
    roundStart = Date.now();
    const table = server.users.filter(u => u.table === PREFIX && u.socket);
    for (const u of table) server.send(u, PREFIX + 'START_SPIN', { timer: ROUND, win_card: card(result) });
    for (const u of server.users) {
      const p = players[u._id];
      if (!p || !p.bet) continue;
      const win = Object.entries(p.bet.cards).reduce((sum, [key, amount]) => {
        const numbers = covers(key);
        return numbers.includes(result) ? sum + amount * Math.floor(36 / numbers.length) : sum;
      }, 0);
      if (win > 0) {
        p.take = { win, result, ...p.bet };
        if (table.includes(u)) server.send(u, PREFIX + 'WIN', { win_card: card(result), win_amount: win, total_bet_amount: p.bet.total, take: true });
      }
      p.bet = null;
    }
  }, ROUND * 1000);

  return {
    prefix: PREFIX,
    GAME_INFO(user) {
      const p = player(user);
      const spinning = elapsed() < SPIN;
      const data = {
        game_state: spinning ? 'start_spin' : 'game_timer_start', timer: Math.max(0, Math.floor(left())), take: !!p.take,
        total_wallet: user.chips, win: p.take ? p.take.win : 0, win_card: card(history[0]),
        last_win_cards: history.map(n => card(n) + '|0'),
      };
      const last = p.take || p.bet;
      if (last) data.lastbet = { total_bet_amount: last.total, card_details: last.cards, ...(p.take ? { result_card: card(p.take.result) } : {}) };
      server.send(user, PREFIX + 'GAME_INFO', data);
      // A join from the lobby while the wheel spins shows the table and goes back to the lobby without a CLOSE_GAME.
      if (spinning && !p.claimed) user.table = '';
      p.claimed = false;
    },
    PLACE_BET(user, data) {
      const p = player(user);
      const refuse = msg => server.send(user, PREFIX + 'PLACE_BET', '', { err: true, msg });
      const cards = {};
      for (const [key, amount] of Object.entries((data && data.card_details) || {})) {
        if (!covers(key) || !Number.isInteger(amount) || amount < 0 || amount > MAX_SPOT) return refuse('Invalid bet');
        if (amount > 0) cards[key] = amount;
      }
      const total = Object.values(cards).reduce((a, b) => a + b, 0);
      const before = p.bet ? p.bet.total : 0;
      if (p.take) return refuse('Take your win first');
      if (left() <= CLOSED) return refuse('Betting time is over');
      if (total < MIN_BET) return refuse('Minimum bet is ' + MIN_BET);
      if (total - before > user.chips) return refuse('Insufficient balance');
      user.chips -= total - before;
      p.bet = { cards, total };
      server.send(user, PREFIX + 'PLACE_BET', { total_bet_amount: total, card_details: cards });
    },
    CLAIM(user) {
      const p = player(user);
      if (p.take) {
        user.chips += p.take.win;
        p.take = null;
        p.claimed = true;
        server.wallet(user);
      }
      server.send(user, PREFIX + 'CLAIM', {});
    },
  };
};
