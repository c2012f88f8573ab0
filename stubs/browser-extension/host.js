#!/usr/bin/env node
// Stand-in for the native messaging host of the browser's automation extension. Chromium starts
// it when the extension connects. It listens on NativeRequest's loopback port, relays each request
// (one per connection) to the extension and the answer back, and ends when its standard input closes.
const net = require('net');

const sockets = new Map();
let nextId = 1;
let input = Buffer.alloc(0);

// Native messaging frames each message with its length, 4 bytes in native byte order.
process.stdin.on('data', chunk => {
  input = Buffer.concat([input, chunk]);
  while (input.length >= 4 && input.length >= 4 + input.readUInt32LE(0)) {
    const answer = JSON.parse(input.subarray(4, 4 + input.readUInt32LE(0)));
    input = input.subarray(4 + input.readUInt32LE(0));
    sockets.get(answer.Id)?.end(JSON.stringify({ Status: answer.Status, Result: answer.Result }));
    sockets.delete(answer.Id);
  }
});
process.stdin.on('end', () => process.exit(0));

net.createServer({ allowHalfOpen: true }, socket => {
  const chunks = [];
  socket.on('data', chunk => chunks.push(chunk));
  socket.on('error', () => {});
  socket.on('end', () => {
    const request = JSON.parse(Buffer.concat(chunks));
    request.Id = nextId++;
    sockets.set(request.Id, socket);
    const body = Buffer.from(JSON.stringify(request));
    const header = Buffer.alloc(4);
    header.writeUInt32LE(body.length);
    process.stdout.write(Buffer.concat([header, body]));
  });
}).listen(48217, '127.0.0.1');
