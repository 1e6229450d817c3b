// Stand-in for the game server: Checker. A self-paced game on a 5x5 board. PLACE_BET takes the whole bet and
// draws the row (winNumber1), the column (winNumber2), the payout slot's stop (winBhav) and the 2x logo (mainX);
// ODD_EVEN spins the double-up wheel (dupWinNumber, and dupX for the 4x logo). The win, the stars and the fever
// bonus follow Checker.cs, so that CLAIM credits exactly what the client shows. A table's state outlives a
// CLOSE_GAME: an unclaimed win is offered again on the next GAME_INFO.

// Checker.cs bellymaindata: the payout at each of the slot's 47 stops
const PAYOUT = [
  10, 10, 15, 10, 15, 10, 25, 10, 10, 50, 10, 15, 10, 100, 10, 20,
  10, 25, 10, 15, 10, 50, 10, 10, 100, 10, 15, 10, 20, 15, 20, 10,
  10, 500, 10, 25, 10, 10, 50, 10, 10, 25, 10, 20, 10, 10, 20,
];

module.exports = server => {
  const tables = {};
  let tickets = 0;
  const table = user => tables[user._id] || (tables[user._id] = {
    bets: Array(25).fill(0), winNumber1: 1, winNumber2: 1, payout: 10, mainX: 0, win: 0,
    bonus: 0, stars: 0, dupWinNumber: 0, ticket: '', results: '', dups: '',
  });
  const refuse = (user, en, msg) => server.send(user, 'CHECKER_' + en, '', { err: true, msg });

  return {
    prefix: 'CHECKER_',

    GAME_INFO(user) {
      const t = table(user);
      server.send(user, 'CHECKER_GAME_INFO', {
        total_wallet: user.chips, bets: Object.fromEntries(t.bets.map((bet, i) => [i, bet])),
        winNumber1: t.winNumber1, winNumber2: t.winNumber2, winBhavAmount: t.payout, mainX: t.mainX,
        winAmount: t.win, dupFevBonus: t.bonus, starGlowCount: t.stars, dupWinNumber: t.dupWinNumber,
        ticket_id: t.ticket, result_card: t.results, dupresult: t.dups,
      });
    },

    // card_details: {"0": "<bet>", ..., "24": "<bet>"}, the cell (row-1)*5 + (col-1)
    PLACE_BET(user, data) {
      const t = table(user);
      const bets = Array.from({ length: 25 }, (_, i) => Number((data.card_details || {})[i] || 0));
      const sum = bets.reduce((a, b) => a + b, 0);
      if (t.win > 0) return refuse(user, 'PLACE_BET', 'Take or double the win first');
      if (bets.some(b => !Number.isInteger(b) || b < 0 || b > 1000) || sum < 1) return refuse(user, 'PLACE_BET', 'Invalid bet');
      if (sum > user.chips) return refuse(user, 'PLACE_BET', 'Insufficient balance');
      user.chips -= sum;
      const winBhav = server.random(PAYOUT.length);
      Object.assign(t, {
        bets, winNumber1: 1 + server.random(5), winNumber2: 1 + server.random(5), payout: PAYOUT[winBhav],
        mainX: server.random(10) === 0 ? 1 : 0, ticket: 'CHK-' + ++tickets,
      });
      t.win = bets[(t.winNumber1 - 1) * 5 + t.winNumber2 - 1] * t.payout * (t.mainX === 1 ? 2 : 1);
      t.results = (t.results + t.winNumber1 + t.winNumber2).slice(-10);
      server.send(user, 'CHECKER_PLACE_BET', { winNumber1: t.winNumber1, winNumber2: t.winNumber2, winBhav, mainX: t.mainX, ticket_id: t.ticket });
    },

    // type "1" is Odd, "2" Even. Each press raises the fever bonus (0 to 101, then by 1 up to 999); a right
    // guess doubles the win (4x with the logo) and adds 1 star (2); a wrong one loses the win and as many stars.
    // At 11 stars the bonus is paid and both start again from 0. The script counts the bonus into its wallet
    // itself, so no UPDATED_WALLET goes with it: the next one (on CLAIM) and CLOSE_GAME's Chips carry it.
    ODD_EVEN(user, data) {
      const t = table(user);
      if (!(t.win > 0)) return refuse(user, 'ODD_EVEN', 'No win to double');
      const odd = data.type === '1';
      const dupX = server.random(10) === 0 ? 1 : 0;
      const stars = dupX === 1 ? 2 : 1;
      t.bonus = t.bonus === 0 ? 101 : Math.min(t.bonus + 1, 999);
      t.dupWinNumber = server.random(10);
      t.dups = (t.dups + t.dupWinNumber).slice(-5);
      if ((t.dupWinNumber % 2 === 1) === odd) {
        t.win *= dupX === 1 ? 4 : 2;
        t.stars = Math.min(t.stars + stars, 11);
        if (t.stars === 11) {
          user.chips += t.bonus;
          t.bonus = t.stars = 0;
        }
      } else {
        t.win = 0;
        t.stars = Math.max(t.stars - stars, 0);
      }
      server.send(user, 'CHECKER_ODD_EVEN', { dupWinNumber: t.dupWinNumber, dupX, isOdd: odd });
    },

    CLAIM(user) {
      const t = table(user);
      if (!(t.win > 0)) return refuse(user, 'CLAIM', 'Nothing to claim');
      user.chips += t.win;
      t.win = 0;
      server.wallet(user);
      server.send(user, 'CHECKER_CLAIM', { ticket_id: t.ticket });
    },
  };
};
