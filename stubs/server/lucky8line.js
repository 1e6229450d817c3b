// Stand-in for the game server: Lucky 8 Line. A 3x3 slot with 8 lines, played at the user's own pace: PLACE_BET
// draws the nine reels and works out the win by the client's pay rules (Lucky8LineScript.cs), SMALL_BIG draws the
// double-up card and doubles or loses the win by the client's Big and Small rule, CLAIM credits the win.
// GAME_INFO gives back the user's last round, with its win if it is not claimed yet.

// reel places of each line (the middle row is 0 1 2, the top row 3 4 5, the bottom row 6 7 8)
const LINES = [[0, 1, 2], [3, 4, 5], [6, 7, 8], [3, 1, 8], [6, 1, 5], [3, 0, 6], [4, 1, 7], [5, 2, 8]];
const NINE_ALIKE = [2000, 1000, 750, 600, 500, 400, 300, 200, 100, 50]; // by symbol, times the total bet
const THREE_IN_A_LINE = [0, 0, 100, 50, 25, 20, 14, 12, 10, 8]; // by symbol, times the line's bet
const ONES = [0, 1, 2, 5, 20, 50, 100, 200, 500]; // by the count of symbol 1 anywhere, times the total bet
const sum = list => list.reduce((a, b) => a + b, 0);

function win(reels, bets) {
  const total = sum(bets);
  if (reels.every(r => r === reels[0])) return total * NINE_ALIKE[reels[0]];
  let won = total * ONES[reels.filter(r => r === 1).length];
  LINES.forEach(([a, b, c], line) => {
    if (!(bets[line] > 0)) return;
    if (reels[a] === reels[b] && reels[b] === reels[c]) won += bets[line] * THREE_IN_A_LINE[reels[a]];
    else if (reels[a] === 9) won += bets[line] * (reels[b] === 9 ? 5 : 2);
  });
  return won;
}

module.exports = server => {
  const prefix = 'LUCKY_8_LINE_';
  const rounds = {}; // user._id -> { bets, reels, ticket, win (not yet claimed), cards (the last five double-up cards) }
  let tickets = 0;
  // nine symbols 0 to 9; the client reads nine 0s as no result, so those are drawn again
  const draw = () => {
    let reels;
    do reels = Array.from({ length: 9 }, () => server.random(10)); while (reels.every(r => r === 0));
    return reels;
  };
  const round = user => rounds[user._id] || (rounds[user._id] = { bets: [0, 0, 0, 0, 0, 0, 0, 0], reels: draw(), ticket: '', win: 0, cards: [] });
  const send = (user, event, data) => server.send(user, prefix + event, data);
  const refuse = (user, event, msg) => server.send(user, prefix + event, '', { err: true, msg });

  return {
    prefix,
    GAME_INFO(user) {
      const r = round(user);
      send(user, 'GAME_INFO', {
        total_wallet: user.chips, bets: Object.assign({}, r.bets), winNumber1: r.reels.join(''), winAmount: r.win,
        ticket_id: r.ticket, total_bet: sum(r.bets), dupresult: r.cards.join('|'),
      });
    },
    PLACE_BET(user, data) {
      const bets = LINES.map((_, line) => parseInt((data.card_details || {})[line], 10) || 0);
      const total = sum(bets);
      if (total <= 0 || total > 8000 || total > user.chips) return refuse(user, 'PLACE_BET', 'Invalid bet');
      user.chips -= total;
      const r = Object.assign(round(user), { bets, reels: draw(), ticket: 'L8L' + ++tickets });
      r.win = win(r.reels, bets);
      send(user, 'PLACE_BET', { ticket_id: r.ticket, result_card: r.reels.join(''), total_win_amount: r.win });
    },
    // type "2" is Big, "1" Small; a card of 52 and a joker: the joker wins either, rank 5 wins both
    SMALL_BIG(user, data) {
      const r = round(user);
      if (!(r.win > 0)) return refuse(user, 'SMALL_BIG', 'No win to double');
      const card = server.random(53), big = data.type === '2';
      const suit = card === 52 ? 4 : Math.floor(card / 13), rank = card === 52 ? 0 : card % 13;
      r.win = suit === 4 || (big ? rank >= 5 : rank <= 5) ? r.win * 2 : 0;
      r.cards = r.cards.concat(suit + '-' + rank).slice(-5);
      send(user, 'SMALL_BIG', { ticket_id: r.ticket, isBigg: big, dupX: String(suit), dupWinNumber: rank });
    },
    CLAIM(user) {
      const r = round(user);
      if (!(r.win > 0)) return refuse(user, 'CLAIM', 'No win to claim');
      user.chips += r.win;
      r.win = 0;
      server.wallet(user);
      send(user, 'CLAIM', { ticket_id: r.ticket });
    },
  };
};
