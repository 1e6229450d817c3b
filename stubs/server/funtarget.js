// Stand-in for the game server: Fun Target. One 60-second clock for the table: bets are taken until the
// 10-second mark; at 0 the wheel's number (0 to 9) and a reward (1 to 3) are drawn and sent to every open
// table as START_SPIN, then at once WIN to each winner. A number pays its bet times 9 times the reward; the
// win waits, kept across leaving and coming back, until CLAIM credits it.
const ROUND = 60, CLOSE = 10, CAP = 5000, MIN = 5, PAYS = 9;
const REWARDS = [1, 1, 1, 1, 1, 1, 1, 2, 2, 3];

module.exports = server => {
  const prefix = 'SINGLE_CHANCE_3D_ONE_';
  const players = {}; // user._id -> { bet: this round's amount on each number, win: unclaimed, lastbet: the round won }
  const history = []; // 'card|reward', newest first, at most 10
  let timer = ROUND, tickAt = Date.now(), round = 1;

  const player = user => players[user._id] || (players[user._id] = { bet: Array(10).fill(0), win: 0, lastbet: null });
  const sum = amounts => amounts.reduce((a, b) => a + b, 0);
  const cards = amounts => Object.fromEntries(amounts.map((v, i) => [String(i), v]));
  // The seconds left to the fraction: the client counts from the whole seconds it is sent.
  const left = () => timer - (Date.now() - tickAt) / 1000;

  function draw() {
    const card = server.random(10), reward = REWARDS[server.random(REWARDS.length)];
    history.unshift(card + '|' + reward);
    history.length = Math.min(history.length, 10);
    return { card, reward };
  }
  for (let i = 0; i < 10; i++) draw();

  setInterval(() => {
    tickAt = Date.now();
    if (--timer > 0) return;
    timer = ROUND;
    round++;
    const { card, reward } = draw();
    for (const u of server.users.filter(u => u.table === prefix && u.socket)) server.send(u, prefix + 'START_SPIN', { win_card: String(card), reward: String(reward) });
    for (const u of server.users) {
      const p = players[u._id];
      if (!p || !sum(p.bet)) continue;
      const win = p.bet[card] * PAYS * reward;
      if (win) {
        p.win += win;
        p.lastbet = { result_card: String(card), card_details: cards(p.bet) };
        if (u.table === prefix) server.send(u, prefix + 'WIN', { win_amount: win });
      }
      p.bet = Array(10).fill(0);
    }
  }, 1000);

  return {
    prefix,
    GAME_INFO(user) {
      const p = player(user), take = p.win > 0;
      server.send(user, prefix + 'GAME_INFO', {
        timer: Math.max(0, Math.floor(left())), take, game_id: 'FT' + round, win_card: history[0].split('|')[0],
        total_wallet: user.chips,
        user_total_bet: take ? sum(Object.values(p.lastbet.card_details)) : sum(p.bet),
        user_total_bet_amount: sum(p.bet), win: p.win, total_bet_on_cards: cards(p.bet), last_win_cards: history,
        ...(take ? { lastbet: p.lastbet } : {}),
      });
    },
    // The whole bet of the round: the server keeps it and takes the difference from the wallet. The client's
    // clock may run up to a second behind the table's, so its bet sent at 10 is taken until 9.
    PLACE_BET(user, data) {
      const p = player(user), details = data.card_details || {};
      const bet = p.bet.map((_, i) => Number(details[i]) || 0);
      const more = sum(bet) - sum(p.bet);
      const fail = left() <= CLOSE - 1 ? 'Betting time is over'
        : bet.some(v => !Number.isInteger(v) || v < 0 || v > CAP) ? 'Bet limit is ' + CAP + ' a number'
        : sum(bet) < MIN ? 'Minimum bet is ' + MIN
        : more > user.chips ? 'Insufficient balance' : '';
      if (fail) {
        server.wallet(user);
        return server.send(user, prefix + 'PLACE_BET', {}, { err: true, msg: fail });
      }
      user.chips -= more;
      p.bet = bet;
      server.wallet(user);
      server.send(user, prefix + 'PLACE_BET', {}, { msg: 'Bet placed' });
    },
    CLAIM(user) {
      const p = player(user);
      if (!p.win) return server.send(user, prefix + 'CLAIM', {}, { err: true, msg: 'No win to take' });
      user.chips += p.win;
      p.win = 0;
      p.lastbet = null;
      server.wallet(user);
      server.send(user, prefix + 'CLAIM', {});
    },
  };
};
