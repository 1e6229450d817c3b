// Stand-in for the game server: Super Golden Wheel. Self-paced: PLACE_BET draws the big and small wheels,
// the lamp of the multiplier ring and the x2 logo; ODD_EVEN draws the D-Up number and its x4 logo. The win,
// the D-Up, the stars and the fever bonus follow SuperGoldenWheel.cs, so CLAIM credits what the client shows.
const RATES = [15, 20, 10, 30, 200, 100, 50, 1000, 200, 25, 100, 50]; // CalculateBhav: lamp index -> rate
const MAX_BET = 1000;

module.exports = server => {
  const prefix = 'SUPER_GOLDEN_WHEEL_';
  const states = {};
  let tickets = 0;
  const state = user => states[user._id] || (states[user._id] = {
    bets: [0, 0, 0, 0, 0, 0, 0, 0], w1: 1, w2: 1, lamp: 0, mainX: 0, dup: 0, dupX: 0, win: 0, stars: 0, fever: 0, ticket: '',
  });

  // CalculateWinningPoint: the small wheel on the big wheel's number, its neighbours or the opposite number
  // pays the bet on the big wheel's slot times the lamp's rate, doubled under the x2 logo
  const win = s => ([0, 1, 7, 4].includes((s.w2 - s.w1 + 8) % 8) ? s.bets[s.w1 - 1] * RATES[s.lamp] * (s.mainX ? 2 : 1) : 0);

  return {
    prefix,
    GAME_INFO(user) {
      const s = state(user);
      server.send(user, prefix + 'GAME_INFO', {
        total_wallet: user.chips, bets: Object.fromEntries(s.bets.map((b, i) => [i, b])),
        winNumber1: s.w1, winNumber2: s.w2, dupWinNumber: s.dup, winAmount: s.win,
        winBhavAmount: RATES[s.lamp], winBhav: s.lamp, dupFevBonus: s.fever, starGlowCount: s.stars,
        mainX: s.mainX, dupX: s.dupX, ticket_id: s.ticket,
      });
    },
    // card_details {"0".."7"}: the units on each slot; the stake leaves the wallet
    PLACE_BET(user, data) {
      const s = state(user);
      const details = data.card_details || {};
      const bets = s.bets.map((_, i) => Math.floor(Number(details[i])) || 0);
      const total = bets.reduce((a, b) => a + b, 0);
      if (s.win || total < 1 || bets.some(b => b < 0 || b > MAX_BET) || total > user.chips) {
        return server.send(user, prefix + 'PLACE_BET', '', { err: true, msg: s.win ? 'Take the win first' : 'Insufficient balance' });
      }
      user.chips -= total;
      Object.assign(s, {
        bets, w1: 1 + server.random(8), w2: 1 + server.random(8), lamp: server.random(12),
        mainX: server.random(8) === 0 ? 1 : 0, ticket: 'SGW-' + String(++tickets).padStart(6, '0'),
      });
      s.win = win(s);
      server.send(user, prefix + 'PLACE_BET', { winNumber1: s.w1, winNumber2: s.w2, winBhav: s.lamp, mainX: s.mainX, ticket_id: s.ticket });
    },
    // type "1" odd, "2" even: the number's parity doubles the win (x4 under the logo) and adds stars, else
    // loses it; each press raises the fever bonus (101, then +1 up to 999), paid at 7 stars
    ODD_EVEN(user, data) {
      const s = state(user);
      if (!s.win || data.ticket_id !== s.ticket) return;
      const odd = String(data.type) === '1';
      s.fever = s.fever === 0 ? 101 : Math.min(s.fever + 1, 999);
      s.dup = 1 + server.random(8);
      s.dupX = server.random(8) === 0 ? 1 : 0;
      const step = s.dupX ? 2 : 1;
      if ((s.dup % 2 === 1) === odd) {
        s.win *= 2 * step;
        s.stars = Math.min(s.stars + step, 7);
        if (s.stars === 7) {
          // the client counts the bonus into its balance itself: no UPDATED_WALLET here
          user.chips += s.fever;
          s.fever = 0;
          s.stars = 0;
        }
      } else {
        s.win = 0;
        s.stars = Math.max(s.stars - step, 0);
      }
      server.send(user, prefix + 'ODD_EVEN', { dupWinNumber: s.dup, dupX: s.dupX, isOdd: odd });
    },
    CLAIM(user) {
      const s = state(user);
      user.chips += s.win;
      s.win = 0;
      server.wallet(user);
      server.send(user, prefix + 'CLAIM', { ticket_id: s.ticket });
    },
  };
};
