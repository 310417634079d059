# Plain stand-in for the mail server (SMTP) the programs send through: no mail server is to be had here.
# Listens on 127.0.0.1:<port>, answers EHLO/HELO, STARTTLS (System.Net.Mail always asks for it: the senders set
# EnableSsl), AUTH LOGIN/PLAIN (any user and password), MAIL, RCPT, DATA, RSET, NOOP and QUIT, and writes each
# mail it is given, as received (headers and body), to <folder>/<time>-<n>.eml. Relays nothing.
#   python3 smtp_standin.py <port> <folder> <certificate.pem> <key.pem>
import os
import socket
import ssl
import sys
import threading
import time

port, folder, cert, key = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(cert, key)
# Mono 6.8's SmtpClient offers TLS 1.0 to 1.2.
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT:@SECLEVEL=0")
counter = 0
lock = threading.Lock()


def serve(conn):
    global counter
    reader = conn.makefile("rb")
    secured = False

    def reply(text):
        conn.sendall((text + "\r\n").encode())

    reply("220 127.0.0.1 ESMTP stand-in")
    while True:
        line = reader.readline()
        if not line:
            break
        command = line.decode("utf-8", "replace").strip()
        verb = command.split(" ")[0].upper()
        if verb == "EHLO":
            reply("250-127.0.0.1")
            reply("250-AUTH LOGIN PLAIN" if secured else "250-STARTTLS")
            reply("250 8BITMIME")
        elif verb == "HELO":
            reply("250 127.0.0.1")
        elif verb == "STARTTLS":
            reply("220 ready to start TLS")
            conn = context.wrap_socket(conn, server_side=True)
            reader = conn.makefile("rb")
            secured = True
        elif verb == "AUTH":
            words = command.split(" ")
            mechanism = words[1].upper() if len(words) > 1 else ""
            if mechanism == "LOGIN":
                if len(words) < 3:
                    reply("334 VXNlcm5hbWU6")
                    reader.readline()
                reply("334 UGFzc3dvcmQ6")
                reader.readline()
            elif len(words) < 3:
                reply("334 ")
                reader.readline()
            reply("235 authenticated")
        elif verb == "DATA":
            reply("354 end with <CRLF>.<CRLF>")
            lines = []
            while True:
                data = reader.readline()
                if not data or data.rstrip(b"\r\n") == b".":
                    break
                lines.append(data[1:] if data.startswith(b"..") else data)
            with lock:
                counter += 1
                name = os.path.join(folder, "%s-%d.eml" % (time.strftime("%Y%m%d-%H%M%S"), counter))
            with open(name, "wb") as mail:
                mail.write(b"".join(lines))
            reply("250 delivered to " + os.path.basename(name))
        elif verb == "QUIT":
            reply("221 bye")
            break
        else:
            reply("250 ok")
    conn.close()


os.makedirs(folder, exist_ok=True)
server = socket.socket()
server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
server.bind(("127.0.0.1", port))
server.listen(16)
while True:
    client, _ = server.accept()
    threading.Thread(target=serve, args=(client,), daemon=True).start()
