#!/usr/bin/env python3
"""Stand-in for the mail server that CGmailSendMail logs in to (Gmail's SMTP), on Debian's
python3-aiosmtpd: STARTTLS with a self-signed certificate for localhost that is made here and given
to Mono's trust store (cert-sync --user), and AUTH with one user.

Usage (with /usr/bin/python3): smtp.py PORT DIR USER PASSWORD. Each mail received is kept in DIR as
mail-N.eml, its envelope sender and recipients in its first two lines.
"""
import os
import ssl
import subprocess
import sys
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class Keeper:
    def __init__(self, folder):
        self.folder = folder
        self.count = 0

    async def handle_DATA(self, server, session, envelope):
        self.count += 1
        with open(os.path.join(self.folder, "mail-%d.eml" % self.count), "wb") as mail:
            mail.write(("From: %s\nTo: %s\n" % (envelope.mail_from, ",".join(envelope.rcpt_tos))).encode())
            mail.write(envelope.original_content)
        return "250 OK"


def main():
    port, folder, user, password = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
    cert, key = os.path.join(folder, "cert.pem"), os.path.join(folder, "key.pem")
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "2", "-subj", "/CN=localhost",
                    "-keyout", key, "-out", cert], check=True, capture_output=True)
    # A first run drops an earlier certificate of the same subject from the BTLS store along with this one; a second adds it.
    for _ in range(2):
        subprocess.run(["cert-sync", "--user", cert], check=True, capture_output=True)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.minimum_version = ssl.TLSVersion.TLSv1
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    context.load_cert_chain(cert, key)

    def authenticator(server, session, envelope, mechanism, auth_data):
        ok = auth_data.login.decode() == user and auth_data.password.decode() == password
        return AuthResult(success=ok, handled=False)

    controller = Controller(Keeper(folder), hostname="127.0.0.1", port=port, tls_context=context,
                            require_starttls=True, authenticator=authenticator, auth_required=True)
    controller.start()
    print("ready", flush=True)
    while True:
        time.sleep(3600)


if __name__ == "__main__":
    main()
