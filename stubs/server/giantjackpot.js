// Stand-in for the game server: Giant Jackpot. A self-paced four-reel slot (symbols 0 cap, 1 bar, 2 watermelon,
// 3 bell, 4 brinjal, 5 orange, 6 cherry). PLACE_BET draws the reels and works out the win by GiantJackpot.cs's pay
// table (BlinkPayment's order, CalculateWinPoint's amounts); ODD_EVEN draws the double-up drum (0 to 9) and keeps
// the script's stars and dup bonus; CLAIM credits the pending win. The table outlives CLOSE_GAME, so a rejoin
// opens on an unclaimed win.
const FOUR = [500, 250, 100, 50, 40, 30, 25]; // four of a symbol, by symbol
const THREE = [0, 20, 20, 18, 14, 10, 8]; // three in a row (reels 1-3 or 2-4), by symbol
const CAPS = [0, 1, 10, 100]; // one, two or three caps anywhere

// The bet's multiplier for four reels, the first line of the script's 18 that matches.
function multiplier(r) {
  const caps = r.filter(d => d === 0).length;
  if (r.every(d => d === r[0])) return FOUR[r[0]];
  if (caps === 3) return CAPS[3];
  if (r[1] === r[2] && (r[0] === r[1] || r[3] === r[1]) && r[1] > 0) return THREE[r[1]];
  if (caps === 2) return CAPS[2];
  if ((r[0] === 6 && r[1] === 6) || (r[2] === 6 && r[3] === 6)) return 5;
  if (r[0] === 6 || r[3] === 6) return 2;
  return CAPS[caps];
}

module.exports = server => {
  const prefix = 'GIANT_JECKPOT_';
  const tables = {};
  let tickets = 0;
  const table = user => tables[user._id] || (tables[user._id] = { bet: 0, reels: '1234', win: 0, drum: 0, bonus: 0, stars: 0, ticket: '' });
  const refuse = (user, event, msg) => server.send(user, prefix + event, '', { err: true, msg });

  return {
    prefix,
    GAME_INFO(user) {
      const t = table(user);
      server.send(user, prefix + 'GAME_INFO', {
        total_wallet: user.chips, bets: t.bet ? { 0: t.bet } : {}, winNumber1: t.reels, winAmount: t.win,
        dupWinNumber: t.drum, dupFevBonus: t.bonus, starGlowCount: t.stars, ticket_id: t.ticket,
      });
    },
    // card_details {"0": "<bet>"}: the bet, 5 to 1000, leaves the wallet; the reels are drawn and the win kept.
    PLACE_BET(user, data) {
      const t = table(user);
      const bet = Number(Object.values(data.card_details || {})[0]);
      if (!Number.isInteger(bet) || bet < 5 || bet > 1000 || bet > user.chips) return refuse(user, 'PLACE_BET', 'Invalid bet');
      user.chips -= bet;
      const reels = [0, 1, 2, 3].map(() => server.random(7));
      Object.assign(t, { bet, reels: reels.join(''), win: multiplier(reels) * bet, ticket: 'GJ' + ++tickets });
      server.send(user, prefix + 'PLACE_BET', { winNumber1: t.reels, ticket_id: t.ticket });
    },
    // type "1" odd, "2" even: the drum's parity doubles the win and adds a star, or loses it and takes a star.
    // Each double-up raises the dup bonus (101, then one more up to 999); the 11th star pays it into the wallet
    // (the client counts it in itself, so no UPDATED_WALLET here: the next claim's brings the two in line).
    ODD_EVEN(user, data) {
      const t = table(user);
      if (!t.win || data.ticket_id !== t.ticket) return refuse(user, 'ODD_EVEN', 'No win to double');
      const odd = data.type === '1';
      t.bonus = t.bonus === 0 ? 101 : Math.min(t.bonus + 1, 999);
      t.drum = server.random(10);
      if ((t.drum % 2 === 1) === odd) {
        t.win *= 2;
        if (++t.stars === 11) {
          user.chips += t.bonus;
          t.bonus = t.stars = 0;
        }
      } else {
        t.win = 0;
        t.stars = Math.max(t.stars - 1, 0);
      }
      server.send(user, prefix + 'ODD_EVEN', { dupWinNumber: t.drum, isOdd: odd });
    },
    CLAIM(user, data) {
      const t = table(user);
      if (!t.win || data.ticket_id !== t.ticket) return refuse(user, 'CLAIM', 'No win to claim');
      user.chips += t.win;
      t.win = 0;
      server.wallet(user);
      server.send(user, prefix + 'CLAIM', { total_wallet: user.chips });
    },
  };
};
module.exports.multiplier = multiplier;
