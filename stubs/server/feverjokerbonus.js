// Stand-in for the game server: Fever Joker Bonus. A five-card draw hand per user: FIRST_BET takes the bet and
// deals, PLACE_BET replaces the discarded cards, SMALL_BIG draws the double-up card, CLAIM pays the win. The
// scene counts bets, wins, jokers, the double bonus, the fever games and double-ups into its wallet itself
// (FeverJokerBonus.cs), so this works each out by the script's rules and keeps the same wallet.
const PAY = [1000, 500, 150, 100, 10, 7, 5, 3, 2, 1]; // by line - 1: Game King ... Jacks or Better

// A card is [suit, rank]: suit 0 heart, 1 diamond, 2 spade, 3 club; rank 0..12 for 2..A. Its code is the suit
// digit and the rank in hex (2..e), as the script parses it.
const code = c => c[0] + (c[1] + 2).toString(16);

// The script's BlinkPayment: the hand's line (PaymentNo, 1 Game King .. 10 Jacks or Better; 11..18 pay nothing)
// and the cards it suggests to hold, found in the script's order.
function evaluate(hand) {
  const of = r => hand.filter(c => c[1] === r).sort((a, b) => a[0] - b[0]); // the script looks suits up in order
  const suited = s => hand.filter(c => c[0] === s);
  const ranks = (from, to) => [...Array(to - from + 1)].map((_, i) => of(from + i)[0]).filter(Boolean);
  const rankCount = n => [...Array(13).keys()].filter(r => of(r).length === n);
  const suitWith = test => [0, 1, 2, 3].find(s => test(suited(s)));
  const ace = of(12).length > 0;
  const inSuit = (s, from, to) => suited(s).filter(c => c[1] >= from && c[1] <= to);
  const straightIn = s => [0, 1, 2, 3, 4, 5, 6, 7, 8].some(j => inSuit(s, j, j + 4).length === 5);
  const wheel = n => ace && ranks(0, 3).length === n;
  const window = n => [0, 1, 2, 3, 4, 5, 6, 7, 8].find(j => ranks(j, j + 4).length === n);
  if (inSuit(2, 8, 12).length === 5) return [1, hand];
  if (suitWith(c => c.filter(x => x[1] >= 8).length === 5) !== undefined) return [2, hand];
  if (suitWith(c => (c.some(x => x[1] === 12) && c.filter(x => x[1] <= 3).length === 4)) !== undefined) return [3, hand];
  if ([0, 1, 2, 3].some(straightIn)) return [3, hand];
  if (rankCount(4).length) return [4, of(rankCount(4)[0])];
  if (rankCount(3).length && rankCount(2).length) return [5, hand];
  if (suitWith(c => c.length === 5) !== undefined) return [6, hand];
  if (wheel(4) || window(5) !== undefined) return [7, hand];
  if (rankCount(3).length) return [8, of(rankCount(3)[0])];
  if (rankCount(2).length === 2) return [9, hand.filter(c => of(c[1]).length === 2)];
  const high = rankCount(2).find(r => r >= 9);
  if (high !== undefined) return [10, of(high)];
  let s = suitWith(c => c.filter(x => x[1] >= 8).length === 4);
  if (s !== undefined) return [11, inSuit(s, 8, 12)];
  s = suitWith(c => c.length === 4);
  if (s !== undefined) return [12, suited(s)];
  if (wheel(3)) return [13, [...ranks(0, 3), of(12)[0]]];
  const j = window(4);
  if (j !== undefined) return [13, ranks(j, j + 4)];
  s = suitWith(c => c.length === 3);
  if (s !== undefined) return [14, suited(s)];
  if (rankCount(2).length) return [16, of(rankCount(2)[0])];
  const faces = hand.filter(c => c[1] >= 9);
  return faces.length ? [17, faces] : [18, []];
}

module.exports = server => {
  const prefix = 'FEVER_J_BONUS_';
  const players = {};
  let tickets = 0;
  // fever mirrors the script's flushArr rows [suit, games left], ROW, flushCnt, completeFlush, FeverFlush, flushsuit
  const player = user => players[user._id] || (players[user._id] = { stage: '', bet: 0, fever: { rows: [], row: 0, count: -1, done: -1, on: false, suit: -1 } });
  const fail = (user, en, msg) => server.send(user, prefix + en, '', { err: true, msg });
  const draw = p => [p.deck.splice(server.random(p.deck.length), 1)[0], server.random(20) === 0];
  const cards = p => p.hand.map(c => [c[0] / 13 | 0, c[0] % 13]);
  const lineWin = (p, line) => (line <= 10 ? PAY[line - 1] * p.bet * (p.mainX + 1) * (p.hand.some(c => c[1]) ? 2 : 1) : 0);

  // The script's HandleAllFlushFever, run where its round ends (DisplayCloseCard).
  function roundEnd(p) {
    const f = p.fever;
    p.stage = '';
    if (!f.on) return;
    if (f.rows[f.row][1] !== 0) { f.suit = f.rows[f.row][0]; f.rows[f.row][1]--; return; }
    if (++f.done === f.count) Object.assign(f, { on: false, done: -1, count: -1, suit: -1, row: 0 });
    else { f.row++; f.rows[f.row][1]--; f.suit = f.rows[f.row][0]; }
  }

  return {
    prefix,
    GAME_INFO(user) {
      const p = player(user);
      const f = p.fever;
      const hand = p.stage ? cards(p) : [];
      const [line, keep] = p.stage === 'hold' ? evaluate(hand) : [p.line];
      const held = hand.map(c => keep && (keep.some(k => k[0] === c[0] && k[1] === c[1]) || (f.on && c[0] === f.rows[f.row][0])));
      // The scene restores one fever row with the games it counts: before this game's turn, or after it once a
      // hand has been won and doubled; a won hand not yet doubled drops the fever.
      const left = !f.on || p.stage === 'won' ? 0 : f.rows[f.row][1] + (p.stage === 'dup' ? 0 : 1);
      if (left > 0) Object.assign(f, { rows: [[f.rows[f.row][0], left - (p.stage === 'dup' ? 0 : 1)]], row: 0, count: 0, done: -1, suit: p.stage === 'dup' ? -1 : f.rows[f.row][0] });
      else Object.assign(f, { rows: [], row: 0, count: -1, done: -1, on: false, suit: -1 });
      server.send(user, prefix + 'GAME_INFO', {
        total_wallet: user.chips, bets: p.bet ? { 0: p.bet } : {}, mainX: p.stage ? p.mainX : 0, ticket_id: p.ticket || '',
        winIndex: p.stage && line <= 10 ? line - 1 : -1, winAmount: p.stage === 'hold' ? lineWin(p, line) : p.stage ? p.win : 0,
        isdup: p.stage === 'dup', iscontinue: p.stage === 'hold',
        updatewinnumber: p.stage ? p.hand.map((c, i) => code(hand[i]) + '-' + (held[i] ? 0 : 1) + '-' + (c[1] ? 1 : 0)).join('|') : '',
        dupWinNumber: p.dupCard || '', feverSuit: left > 0 ? f.rows[0][0] : 0, feverCount: left,
      });
    },
    FIRST_BET(user, data) {
      const p = player(user);
      const bet = Number((data.card_details || {})[0]);
      if (p.stage || !(bet >= 5 && bet <= 2000 && bet % 1 === 0)) return fail(user, 'FIRST_BET', 'No bet allowed now');
      if (bet > user.chips) return fail(user, 'FIRST_BET', 'Not enough chips');
      user.chips -= bet;
      p.deck = [...Array(52).keys()];
      Object.assign(p, { stage: 'hold', bet, ticket: 'FJB' + ++tickets, mainX: server.random(10) === 0 ? 1 : 0, dupCard: '' });
      p.hand = [0, 1, 2, 3, 4].map(() => draw(p));
      server.send(user, prefix + 'FIRST_BET', {
        winNumber1: p.hand.map((c, i) => code(cards(p)[i]) + '-' + (c[1] ? 1 : 0)).join('|'), ticket_id: p.ticket, mainX: p.mainX,
      });
    },
    PLACE_BET(user, data) {
      const p = player(user);
      const f = p.fever;
      if (p.stage !== 'hold') return fail(user, 'PLACE_BET', 'No hand to draw');
      p.hand = p.hand.map((c, i) => ((data.cards || {})[i] === false ? c : draw(p)));
      const hand = cards(p);
      const [line] = evaluate(hand);
      // fever points: each card of the fever's suit pays the bet, counted in by the scene at once
      const points = f.on ? hand.filter(c => c[0] === f.suit).length * p.bet : 0;
      if (line === 6) {
        f.count++;
        if (!f.on) f.row = f.count;
        f.on = true;
        f.rows[f.count] = [hand[0][0], 7];
      }
      p.line = line;
      p.win = lineWin(p, line);
      p.stage = p.win ? 'won' : '';
      if (points) { user.chips += points; server.wallet(user); }
      if (!p.win) roundEnd(p);
      server.send(user, prefix + 'PLACE_BET', { winNumber1: p.hand.map((c, i) => code(hand[i]) + '-' + (c[1] ? 1 : 0)).join('|') });
    },
    SMALL_BIG(user, data) {
      const p = player(user);
      if (p.stage !== 'won' && p.stage !== 'dup') return fail(user, 'SMALL_BIG', 'No win to double');
      const card = [server.random(4), server.random(13)];
      const big = data.type === '2';
      // the script's BigData / SmallData: Big wins on 8..K, Small on 2..6 and the ace, the 7 on neither
      if (big ? card[1] > 5 && card[1] !== 12 : card[1] < 5 || card[1] === 12) {
        p.win *= 2;
        p.stage = 'dup';
        p.dupCard = code(card);
      } else {
        p.win = 0;
        roundEnd(p);
      }
      server.send(user, prefix + 'SMALL_BIG', { dupWinNumber: code(card), isBigg: big });
    },
    CLAIM(user) {
      const p = player(user);
      if (p.stage !== 'won' && p.stage !== 'dup') return fail(user, 'CLAIM', 'No win to take');
      user.chips += p.win;
      p.win = 0;
      roundEnd(p);
      server.wallet(user);
      server.send(user, prefix + 'CLAIM', { ticket_id: p.ticket });
    },
  };
};
