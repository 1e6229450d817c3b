// Stand-in for the casino's game server: Socket.IO on 127.0.0.1 (PORT, default 3111), speaking
// ../../../shared/protocol.md. Accounts come from users.json; wallets and transfers live in memory.
// Standard input takes `block <login id>`.
//
// The lobby is here. Each game is a module beside it (andarbahar.js, ...), required as
// `require('./<file>')(server)` and returning `{ prefix: 'ANDAR_BAHAR_', close(user), <EVENT>(user, data), ... }`:
// a request `<prefix><EVENT>` calls game[EVENT](user, data). CLOSE_GAME is answered here (after game.close,
// if any) with {Chips}. `server` gives `users` (each with _id, name, chips, table: the prefix of the game
// the user has open, socket), `send(user, en, data, extra)`, `wallet(user)` (UPDATED_WALLET) and `random(n)`.
const http = require('http');
const readline = require('readline');
const { Server } = require('socket.io');

const users = require('./users.json').map((u, i) => ({ ...u, _id: 'U' + (i + 1), game_winning: 0, socket: null, table: '', blocked: false }));
const transfers = [];

function send(user, en, data, extra) {
  if (user.socket) user.socket.emit('res', { en, err: false, msg: '', data: data === undefined ? '' : data, ...extra });
}
function reply(socket, en, err, msg, data, extra) {
  socket.emit('res', { en, err, msg, data: data === undefined ? '' : data, ...extra });
}
function wallet(user) {
  send(user, 'UPDATED_WALLET', { chips: user.chips, game_winning: user.game_winning });
}
const server = { users, send, wallet, random: n => Math.floor(Math.random() * n) };

// prefix -> game module; the six games whose scripts are absent refuse their GAME_INFO
const games = {};
for (const file of ['andarbahar', 'funtarget', 'funroulette', 'supergoldenwheel', 'lucky8line', 'giantjackpot', 'feverjokerbonus', 'checker']) {
  const game = require('./' + file)(server);
  games[game.prefix] = game;
}
const absent = ['TRIPLE_', 'BINGO_', 'NO_HOLD_', 'KENO_', 'JOKER_BONUS_', 'CP_POKER_'];

const lobby = {
  AppLunchDetails(socket, data) {
    // no login id: the client retrying a session that it does not hold; it stays at its login screen
    if (!data.user_name) return;
    const user = users.find(u => u.login === data.user_name);
    if (!user) return reply(socket, 'AppLunchDetails', true, 'Login ID not found');
    if (user.password !== data.password) return reply(socket, 'AppLunchDetails', true, 'Wrong Password');
    if (user.blocked) return reply(socket, 'AppLunchDetails', true, 'Your ID is blocked');
    if (user.socket && user.socket !== socket) {
      user.socket.data.user = null;
      user.socket.emit('res', { en: 'OSR', err: false, msg: '', data: '' });
    }
    user.socket = socket;
    socket.data.user = user;
    reply(socket, 'AppLunchDetails', false, '', {
      _id: user._id, user_name: user.name, chips: user.chips, game_winning: user.game_winning,
      table_id: user.table, rejoin: user.table !== '',
    });
  },
  CHECK_SESSION(socket) {
    reply(socket, 'CHECK_SESSION', false, '', { is_valid: !!socket.data.user });
  },
  TRANSACTIONS(socket, data, user) {
    const mine = transfers.filter(t => t.sender === user.name || t.reciever === user.name).reverse();
    reply(socket, 'TRANSACTIONS', false, '', mine.map(({ _id, sender, reciever, amount, status }) => ({ _id, sender, reciever, amount, status })));
  },
  TRANSFER(socket, data, user) {
    const to = users.find(u => u !== user && (u.name === data.reciever || u.login === data.reciever));
    const amount = Number(data.amount);
    if (!to) return reply(socket, 'TRANSFER', true, 'Receiver not found');
    if (String(data.pin) !== user.pin) return reply(socket, 'TRANSFER', true, 'Wrong Pin');
    if (!(amount > 0)) return reply(socket, 'TRANSFER', true, 'Invalid amount');
    if (amount > user.chips) return reply(socket, 'TRANSFER', true, 'Not enough points');
    user.chips -= amount;
    transfers.push({ _id: 'T' + (transfers.length + 1), sender: user.name, reciever: to.name, amount, status: 'pending' });
    wallet(user);
    reply(socket, 'TRANSFER', false, 'Transfer sent');
  },
  approveTransfer(socket, data, user) {
    const t = transfers.find(t => t._id === data._id);
    if (!t || t.status !== 'pending' || t.reciever !== user.name) return reply(socket, 'approveTransfer', false, 'Transfer not found', '', { flag: false });
    t.status = data.type === 'accept' ? 'accepted' : 'rejected';
    const payee = users.find(u => u.name === (t.status === 'accepted' ? t.reciever : t.sender));
    payee.chips += t.amount;
    wallet(payee);
    reply(socket, 'approveTransfer', false, 'Transfer ' + t.status, '', { flag: true });
  },
};

function game(socket, en, data, user) {
  if (absent.some(p => en.startsWith(p))) return reply(socket, en, true, 'Game not available');
  const prefix = Object.keys(games).find(p => en.startsWith(p));
  if (!prefix) return;
  const event = en.slice(prefix.length);
  const g = games[prefix];
  if (event === 'CLOSE_GAME') {
    if (g.close) g.close(user);
    user.table = '';
    return send(user, en, { Chips: user.chips });
  }
  if (event === 'GAME_INFO') user.table = prefix;
  if (g[event]) g[event](user, data || {});
}

const httpServer = http.createServer();
const io = new Server(httpServer);
io.on('connection', socket => {
  socket.on('hb', () => socket.emit('hb', {}));
  socket.on('req', msg => {
    const { en, data } = msg || {};
    const user = socket.data.user;
    if (lobby[en] && (user || en === 'AppLunchDetails' || en === 'CHECK_SESSION')) return lobby[en](socket, data || {}, user);
    if (user && en) game(socket, en, data, user);
    else if (en && en.endsWith('_GAME_INFO')) reply(socket, en, true, 'User session not set, please restart game!');
  });
  socket.on('disconnect', () => {
    const user = socket.data.user;
    if (user && user.socket === socket) user.socket = null;
  });
});

readline.createInterface({ input: process.stdin }).on('line', line => {
  const [command, login] = line.trim().split(/\s+/);
  const user = users.find(u => u.login === login);
  if (command !== 'block' || !user) return console.log('usage: block <login id>');
  user.blocked = true;
  send(user, 'USER_BLOCK', { is_block: true });
  if (user.socket) user.socket.data.user = null;
  console.log('blocked ' + login);
});

const port = Number(process.env.PORT || 3111);
httpServer.listen(port, '127.0.0.1', () => console.log('server stand-in on 127.0.0.1:' + port));
